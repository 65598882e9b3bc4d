/*
 * Exception that carries four integer codes: an ID, a description, a detail and a help-info code,
 * all set through the constructor. ID, DetailID and HelpInfo can also be read or changed through
 * properties.
 */
using System;

namespace DordaVik
{
    public class lorsaTecException : ApplicationException
    {
        private int mintID;

        private int mintDescriptionID;

        private int mintDetailID;

        private int mintHelpInfo;




        /// <summary>
        /// All four codes stay at zero.
        /// </summary>
        public lorsaTecException()
        {

        }

        public lorsaTecException(int ID, int DescriptionID, int DetailID, int HelpInfo)
        {
            //-- Set ExceptionObject data
            mintID = ID;
            mintDescriptionID = DescriptionID;
            mintDetailID = DetailID;
            mintHelpInfo = HelpInfo;

        }

        public int ID
        {
            get
            {
                return (mintID);
            }
            set
            {
                mintID = value;
            }
        }

        public int DetailID
        {
            get
            {
                return (mintDetailID);
            }
            set
            {
                mintDetailID = value;
            }

        }

        public int HelpInfo
        {
            get
            {
                return (mintHelpInfo);
            }
            set
            {
                mintHelpInfo = value;
            }
        }



    } //--- End of class
}

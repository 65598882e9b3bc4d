/*
 * Reports an exception by logging it, showing it in a dialog, doing both or doing neither, as the
 * ReportMode chooses, and can then end the process. Both outputs turn the description, help and
 * detail codes into text through lorsaTecCulture, using keys formed as "exdsc_", "exhlp_" or
 * "exdtl_" plus the code. When no text is found, "Not available" is used instead. The log is
 * written through a lorsaTecLogEntry created in the constructor, which the LogEntry property can
 * replace.
 */
using System;

namespace DordaVik
{
    public class lorsaTecExceptionHandler
    {
        /// <summary>
        /// Each value is handled as its own case by the switch. A value outside these four matches
        /// no case and reports nothing.
        /// </summary>
        public enum ReportMode {NoAction =0, WriteLog =1, ShowMessage = 2, WriteLogAndShowMessage = 3};

        private lorsaTecLogEntry mobjLogEntry;
        private lorsaTecCulture mobjCulture;


        public lorsaTecExceptionHandler(lorsaTecCulture Culture)
        {
            mobjCulture = Culture;
            mobjLogEntry = new lorsaTecLogEntry();
        }

        public void ReportTheException(Exception ex, string ClassCode, string ID, string DescriptionID, string DetailID, string HelpInfoID, 
                    lorsaTecExceptionHandler.ReportMode Mode, bool ExitGlossTools)
        {
            // Passes an empty AdditionalString, which makes WriteTheLog leave out the OtherInfo
            // field.
            ReportTheException(ex, ClassCode, ID, DescriptionID, DetailID, HelpInfoID, Mode, ExitGlossTools, "");

        }


        public void ReportTheException(Exception ex, string ClassCode, string ID, string DescriptionID, string DetailID, string HelpInfoID, 
                    lorsaTecExceptionHandler.ReportMode Mode, bool ExitGlossTools, string AdditionalString)
        {

            switch (Mode)
            {
                case ReportMode.WriteLog:

                    WriteTheLog(ex, ClassCode, ID, DescriptionID, DetailID, HelpInfoID, AdditionalString);

                    break;


                case ReportMode.ShowMessage:

                    ShowTheMessage(ex, ClassCode, ID, DescriptionID, DetailID, HelpInfoID, AdditionalString);

                    break;

                case ReportMode.WriteLogAndShowMessage:

                    WriteTheLog(ex, ClassCode, ID, DescriptionID, DetailID, HelpInfoID, AdditionalString);
                    ShowTheMessage(ex, ClassCode, ID, DescriptionID, DetailID, HelpInfoID, AdditionalString);

                    break;

                case ReportMode.NoAction:
                    
                    break;
            }

            // Exiting comes after reporting, so the log line is written and the modal dialog has
            // been closed before the process ends.
            if (ExitGlossTools == true) this.ExitGlossTools();

        }

        public void ReportTheException(Exception ex, lorsaTecExceptionHandler.ReportMode Mode, bool ExitGlossTools, string AdditionalString)
        {

            {
                // For callers without codes, this uses ClassCode "0" and zero codes, so the text
                // lookups use keys such as "exdsc_000000".
                ReportTheException(ex, "0", "000000", "000000", "000000", "000000", Mode, ExitGlossTools, AdditionalString);
            }
        }



        public void ExitGlossTools()
        {
            // Ends the whole process with exit code 0, whatever the error was.
            Environment.Exit(0);
        }


        private void WriteTheLog(Exception ex, string ClassCode, string ID, string DescriptionID, string DetailID, string HelpInfoID, string AdditionalString)
        {
            string stX;
            stX = "";


            // Fields are joined with ";;". For example, ID "000123" with ClassCode "199" starts
            // the entry as "    ErrorID: 000123;;    ClassCode: 199".
            stX = "    ErrorID: " + ID;
            stX = stX + ";;    ClassCode: " + ClassCode;

            stX = stX + ";;   Error: " + mobjCulture.GetText("exdsc_" + DescriptionID, "Not available");
            
            stX = stX + ";;   HelpInfo: " + mobjCulture.GetText("exhlp_" + HelpInfoID, "Not available");
            
            stX = stX + ";;   Detail: " + mobjCulture.GetText("exdtl_" + DetailID, "Not available");

            // A null AdditionalString also passes this test and appends an OtherInfo field with no
            // text.
            if (AdditionalString != "")
                stX = stX + ";;   OtherInfo: " + AdditionalString;

            if (ex != null)
                stX = stX + ";;   ExceptionInfo: " + ex.Message + " " + ex.Source;


            if (ex != null)
                stX = stX + ";;   Stack Trace:  " + ex.StackTrace.ToString();




            // NewEntry adds the timestamp and appends the entry to the day's file. Any I/O
            // exception from it reaches the caller of ReportTheException.
            mobjLogEntry.NewEntry(stX);

        }


        private void ShowTheMessage(Exception ex, string ClassCode, string ID, string DescriptionID, string DetailID, string HelpInfoID, string AdditionalString)
        {
            string stEm;
            stEm = "";


            if (ex != null)
                stEm = ex.Message;

            lorsaTecMessage FM = new lorsaTecMessage(mobjCulture);
            FM.ExCode = ID.ToString();
            FM.ExDescription = mobjCulture.GetText("exdsc_" + DescriptionID, "Not available");

            FM.ExHelpInfo = mobjCulture.GetText("exhlp_" + HelpInfoID, "Not available");

            // The detail box joins the detail text, the extra text, the exception message and the
            // class code on separate lines.
            FM.ExDetail = mobjCulture.GetText("exdtl_" + DetailID, "Not available") + "   \n" + AdditionalString + "   \n" + stEm + "   \nClassCode :" + ClassCode;

            if (ex != null)
                FM.ExDetail = FM.ExDetail + "             Stack Trace:  " + ex.StackTrace.ToString();

            // ShowDialog blocks until the user closes the form, and the form is disposed only
            // after that.
            FM.ShowDialog();
            FM.Dispose();

        }

        /// <summary>
        /// Uses "is", so subclasses of these six runtime failure types also count as critical. Any
        /// other exception, including null, gives false.
        /// </summary>
        public bool IsCriticalException(Exception ex)
        {
            // don't catch critical exceptions
            if (ex is System.OutOfMemoryException)
                return true;
            if (ex is System.AppDomainUnloadedException)
                return true;
            if (ex is System.BadImageFormatException)
                return true;
            if (ex is System.CannotUnloadAppDomainException)
                return true;
            if (ex is System.ExecutionEngineException)
                return true;
            if (ex is System.InvalidProgramException)
                return true;

            return false;
            
        }

        /// <summary>
        /// Lets a caller swap in another log writer. No null check is made on the new value.
        /// </summary>
        public lorsaTecLogEntry LogEntry
        {
            set
            {
                mobjLogEntry = value;
            }
            get
            {
                return (mobjLogEntry);
            }
        }




    } //--- End of class
}

/*
 * Exception with no data of its own, derived from ApplicationException.
 */
using System;

namespace DordaVik
{
    public class lorsaTecExitException : ApplicationException
    {

        //------------------------------------------------
        //-- Create Exception Object
        //------------------------------------------------
        public lorsaTecExitException()
        {

        }

    } //--- End of class
}

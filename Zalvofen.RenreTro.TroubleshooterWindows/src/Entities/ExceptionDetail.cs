/*
 * Records one caught exception as its message and stack trace; ExceptionDetailCollection is a
 * plain list of them. GetIISCheck, for example, adds an entry when the admin service request
 * fails.
 */
using System.Collections.Generic;

namespace Zalvofen.RenreTro.TroubleshooterWindows.Entities
{
    public class ExceptionDetail
    {
        #region Private Variables
        public string exceptionMessage;
        public string exceptionStack;
        #endregion

        #region Public Properties
        public string ExceptionMessage
        {
            get { return exceptionMessage; }
            set { exceptionMessage = value; }
        }
        public string ExceptionStack
        {
            get { return exceptionStack; }
            set { exceptionStack = value; }
        }
        #endregion
    }
    public class ExceptionDetailCollection : List<ExceptionDetail>
    {

    }
}

/*
 * Plugs into the IActivityImpl lifecycle, but Initialize, Execute and Dispose are all empty, so
 * running it does nothing. Its only code is a helper that writes info messages under the messaging
 * activity service type.
 */
using Zalvofen.RenreTro.Analytics.Interfaces;
using Zalvofen.RenreTro.Analytics.Utility.Common;
using Zalvofen.RenreTro.Analytics.Utility.Logging;
using System;


namespace Zalvofen.RenreTro.Analytics.ActivitiesImpl.MessagingActivity
{
    class MessagingActivityImpl : IActivityImpl
    {
        #region Private Properties

        private const string className = "MessagingActivityImpl";

        #endregion

        #region Constructor

        internal MessagingActivityImpl()
        {

        }

        #endregion

        #region Public Methods
        
        public void Initialize()
        {
        }

        public void Execute()
        {
        }

        public void Dispose()
        {
        }

        #endregion

        #region Private Methods

        private void LogInfo(string methodName, string message)
        {
            // Messages read as "MessagingActivityImpl:MethodName. message".
            Logger.Info(AnalyticsServiceType.MessagingActivity, String.Format("{0}:{1}. {2}", className, methodName, message));
        }

        #endregion
    }
}

/*
 * Holds the add-in's constants: the package, command-set and tool-window persistence GUID strings,
 * the command set also parsed into a Guid, and the credentials and gateway base address for
 * license and trial requests.
 */
using EnvDTE;
using EnvDTE80;
using System;

namespace Zalvofen.BizTalkNoS.Addin.Helper
{
    internal static class GuidList
    {
        #region Fields

        internal const string guidBizTalkNoSPackageString = "FC189A92-2208-4526-A5AC-1CA5E665DAC7";
        internal const string guidBTSGVSPackageCmdSetString = "0aca9878-61e6-43ad-a0b6-28c4e0ebc64e";
        /// <summary>
        /// Parsed from the string above when the type initializes, so the string and the Guid
        /// always carry the same value.
        /// </summary>
        internal readonly static Guid guidBTSGVSPackageCmdSet = new Guid(guidBTSGVSPackageCmdSetString);
        internal const string guidToolWindowPersistanceString = "553a7687-8ea1-4466-88f1-4afadca88470";

        #endregion
                                                       
        #region Licence Keys
                                     
        internal const string NOS_LICENSE_USER_KEY = "YOUR_NOS_LICENSE_USER_KEY";
        internal const string NOS_LICENSE_SECRET_KEY = "YOUR_NOS_LICENSE_SECRET_KEY";
        
        internal const string TRIAL_REQUEST_USER_KEY = "YOUR_TRIAL_REQUEST_USER_KEY";
        internal const string TRIAL_REQUEST_SECRET_KEY = "YOUR_TRIAL_REQUEST_SECRET_KEY";
        internal const string GATEWAY_API_URL = "https://gateway.vendor.example";
        #endregion
    }
}

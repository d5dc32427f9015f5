using System.Collections.Generic;

namespace Zalvofen.RenreTro.TroubleshooterWindows.Entities
{
    /// <summary>
    /// Holds the server's NT group names, with any errors met while reading them.
    /// </summary>
    public class BizTalkNTGroups
    {
        /// <summary>
        /// Holds the BizTalk server administrator NT group name
        /// </summary>
        public string bizTalkServerAdministrators;

        /// <summary>
        /// Holds the BizTalk server operator NT group name
        /// </summary>
        public string bizTalkServerOperators;

        /// <summary>
        /// Holds the BizTalk application users NT group name
        /// </summary>
        public List<string> bizTalkApplicationUsers;

        /// <summary>
        /// Holds the BizTalk isolated host users NT group name
        /// </summary>
        public List<string> bizTalkIsolatedHostUsers;

        /// <summary>
        /// Holds the BizTalk single sign on administrators NT group name
        /// </summary>
        public string ssoAdministrators;

        /// <summary>
        /// Holds the collection of exception details
        /// </summary>
        public ExceptionDetailCollection exceptionDetails;

        /// <summary>
        /// Gets or sets the BizTalk server administrator NT group name
        /// </summary>
        public string BizTalkServerAdministrators
        {
            get
            {
                // A single group name, unlike the application and isolated host users, which are
                // lists.
                return bizTalkServerAdministrators;
            }

            set
            {
                bizTalkServerAdministrators = value;
            }
        }

        /// <summary>
        /// Gets or sets the BizTalk server operators NT group name
        /// </summary>
        public string BizTalkServerOperators
        {
            get
            {
                return bizTalkServerOperators;
            }

            set
            {
                bizTalkServerOperators = value;
            }
        }

        /// <summary>
        /// Gets or sets the BizTalk application users NT group name
        /// </summary>
        public List<string> BizTalkApplicationUsers
        {
            get
            {
                // Returns the stored list itself, so changes made by a caller show up here.
                return bizTalkApplicationUsers;
            }

            set
            {
                bizTalkApplicationUsers = value;
            }
        }

        /// <summary>
        /// Gets or sets the BizTalk isolated host users NT group name
        /// </summary>
        public List<string> BizTalkIsolatedHostUsers
        {
            get
            {
                // Null until set, which is not the same as an empty list of groups.
                return bizTalkIsolatedHostUsers;
            }

            set
            {
                bizTalkIsolatedHostUsers = value;
            }
        }

        /// <summary>
        /// Gets or sets the BizTalk single sign on administrators NT group name
        /// </summary>
        public string SSOAdministrators
        {
            get
            {
                // Empty and null are stored as given; nothing here checks the value.
                return ssoAdministrators;
            }

            set
            {
                ssoAdministrators = value;
            }
        }

        /// <summary>
        /// Gets or sets the collection of exception details
        /// </summary>
        internal ExceptionDetailCollection ExceptionDetails
        {
            get
            {
                // Internal, yet the public field of the same name gives outside code the same
                // collection.
                return exceptionDetails;
            }

            set
            {
                exceptionDetails = value;
            }
        }
    }
}

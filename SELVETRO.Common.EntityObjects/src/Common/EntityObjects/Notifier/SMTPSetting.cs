/*
 * Holds an SMTP server's connection and sign-in settings, the admin address and a disabled flag.
 * The DataMember attributes give every member after serverName an Order value from 1 to 7. They
 * also flag server, port, SSL mode and authentication as required.
 */
using System.Runtime.Serialization;

namespace SELVETRO.Common.EntityObjects.Notifier
{
    public class SMTPSetting : IExtensibleDataObject
    {
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }

        [DataMember(IsRequired = true, EmitDefaultValue = false)]
        public string serverName { get; set; }

        /// <summary>
        /// The port is a string, so no numeric range is checked here.
        /// </summary>
        [DataMember(IsRequired = true, EmitDefaultValue = false, Order = 1)]
        public string port { get; set; }

        [DataMember(IsRequired = true, Order = 2)]
        public SMTPSSLMode sslMode { get; set; }

        [DataMember(IsRequired = true, Order = 3)]
        public SMTPAuthentication authentication { get; set; }

        [DataMember(EmitDefaultValue = false, Order = 4)]
        public string userName { get; set; }

        [DataMember(EmitDefaultValue = false, Order = 5)]
        public string password { get; set; }

        [DataMember(EmitDefaultValue = false, Order = 6)]
        public string adminEmailAddress { get; set; }

        /// <summary>
        /// isDisabled defaults to false, so a new setting is not disabled.
        /// </summary>
        [DataMember(Order = 7)]
        public bool isDisabled { get; set; }
    }
}

/*
 * Holds a named attachment with an importance level, and EmailAttachments, a list of them with no
 * members of its own. EmailAttachment implements IExtensibleDataObject, the interface through
 * which the data contract serializer keeps members it does not recognise.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SELVETRO.Common.EntityObjects.Notifier
{
    public class EmailAttachments : List<EmailAttachment>
    {
    }


    public class EmailAttachment : IExtensibleDataObject
    {
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData
        {
            get;
            set;
        }

        [DataMember(EmitDefaultValue = false)]
        public string name
        {
            get;
            set;
        }

        /// <summary>
        /// Low is 0, so a new attachment has Low importance until this is set.
        /// </summary>
        [DataMember(Order = 1)]
        public AttachmentImportance importance { get; set; }
    }
}

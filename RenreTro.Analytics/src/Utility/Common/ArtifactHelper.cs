/*
 * Holds property-only row classes for receive locations, receive ports, send ports, send port
 * groups, orchestrations and assemblies. They carry ids, names, application or assembly links and
 * nullable modification times. The classes have no behavior.
 */
using System;
using System.Data.Linq;

namespace Zalvofen.RenreTro.Analytics.Utility.Common
{
    internal class bt_ReceiveLocation
    {
        public int Id { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Nullable, so a row without a modification time stays null instead of a default date.
        /// </summary>
        public DateTime? DateModified { get; set; }
        public int ReceivePortId { get; set; }
        /// <summary>
        /// Nothing here keeps this reference in step with ReceivePortId. The code that fills the
        /// object sets both.
        /// </summary>
        public bt_ReceivePort ReceivePort { get; set; }
    }

    internal class bt_ReceivePort
    {
        public int nID { get; set; }
        public string nvcName { get; set; }
        public DateTime? DateModified { get; set; }
        /// <summary>
        /// Groups the port under an application by numeric id, the same way the send port classes
        /// do.
        /// </summary>
        public int nApplicationID { get; set; }
    }

    internal class bt_SendPort
    {
        public int nID { get; set; }
        public string nvcName { get; set; }
        public DateTime? DateModified { get; set; }
        public int nApplicationID { get; set; }
    }

    internal class bt_SendPortGroup
    {
        public int nID { get; set; }
        public string nvcName { get; set; }
        public int nApplicationID { get; set; }
        public DateTime? DateModified { get; set; }
    }

    internal class bt_Orchestration
    {
        public int nID { get; set; }
        /// <summary>
        /// Links the orchestration to a bt_Assembly row through that class's nID.
        /// </summary>
        public int nAssemblyID { get; set; }
        public string nvcFullName { get; set; }
        public DateTime? dtModified { get; set; }
    }

    internal class bt_Assembly
    {
        public int nID { get; set; }
        public string nvcName { get; set; }
        /// <summary>
        /// Version, culture and public key token are kept as separate strings.
        /// </summary>
        public string nvcVersion { get; set; }
        public string nvcCulture { get; set; }
        public string nvcPublicKeyToken { get; set; }
    }
}

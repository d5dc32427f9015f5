// The WMI class Win32_NTLogEvent as EventLogActivityImpl reads it, in place of a generated class.
using System;
using System.Collections;
using System.Management;

namespace Zalvofen.RenreTro.InfoTrack.WMI.Management
{
    /// <summary>
    /// Early-bound wrapper of a Win32_NTLogEvent instance; only the properties the event log job reads.
    /// </summary>
    public class NTLogEvent
    {
        /// <summary>
        /// Every property below reads its value from this object each time it is accessed, so
        /// nothing is cached and the wrapper only lasts as long as the object is usable.
        /// </summary>
        private readonly ManagementBaseObject curObj;

        public NTLogEvent(ManagementBaseObject theObject)
        {
            curObj = theObject;
        }

        public string CategoryString => (string)curObj["CategoryString"];
        public ushort EventCode => Convert.ToUInt16(curObj["EventCode"]);
        /// <summary>
        /// The byte is cast to the enum without a range check, so a value outside 1 to 5 becomes an
        /// unnamed EventTypeValues value instead of throwing.
        /// </summary>
        public EventTypeValues EventType => (EventTypeValues)Convert.ToByte(curObj["EventType"]);
        public string Message => (string)curObj["Message"];
        public uint RecordNumber => Convert.ToUInt32(curObj["RecordNumber"]);
        public string SourceName => (string)curObj["SourceName"];
        /// <summary>
        /// WMI returns TimeWritten as a DMTF datetime string, which the converter turns into a
        /// local DateTime.
        /// </summary>
        public DateTime TimeWritten => ManagementDateTimeConverter.ToDateTime((string)curObj["TimeWritten"]);
        public string User => (string)curObj["User"];

        // Win32_NTLogEvent.EventType's values, named as the event log data is read back (AEVDb).
        public enum EventTypeValues
        {
            Error = 1,
            Warning = 2,
            Information = 3,
            Security_Audit_Success = 4,
            Security_Audit_Failure = 5
        }

        /// <summary>
        /// The condition is passed into the query's WHERE clause exactly as given.
        /// </summary>
        public static NTLogEventCollection GetInstances(ManagementScope mgmtScope, string condition)
        {
            using (var searcher = new ManagementObjectSearcher(mgmtScope, new SelectQuery("Win32_NTLogEvent", condition)))
            {
                return new NTLogEventCollection(searcher.Get());
            }
        }

        public class NTLogEventCollection : IEnumerable
        {
            private readonly ManagementObjectCollection privColObj;

            public NTLogEventCollection(ManagementObjectCollection objCollection)
            {
                privColObj = objCollection;
            }

            public int Count => privColObj.Count;

            /// <summary>
            /// Items are wrapped lazily as the caller iterates, and each pass makes new NTLogEvent
            /// instances. Callers of the non-generic enumerator must cast each item to NTLogEvent.
            /// </summary>
            public IEnumerator GetEnumerator()
            {
                foreach (ManagementBaseObject obj in privColObj)
                    yield return new NTLogEvent(obj);
            }
        }
    }
}

/*
 * Carries a flat set of parameter values with no logic of its own; every field starts at its
 * type's default, and callers set the ones they need before passing the object on.
 */
namespace Zalvofen.RenreTro.BusinessService.Managers.Database.Queries
{
    using System;

    internal class ops_OperateOnInstancesParameter
    {
        internal System.Guid accessorGuid = default;
        internal int operation = default;
        internal int multiMessageBox = default;
        internal System.Guid instanceId = default;
        /// <summary>
        /// String fields default to null, not to an empty string, so any field left unset stays
        /// null.
        /// </summary>
        internal string applicationName = default;
        /// <summary>
        /// Many values sit beside an int whose name marks it as that value's operator, such as
        /// hostName with hostOperator; the fields themselves do not define what each int means.
        /// </summary>
        internal int applicationOperator = default;
        internal string hostName = default;
        internal int hostOperator = default;
        internal int serviceClass = default;
        internal int serviceClassOperator = default;
        internal System.Guid serviceType = default;
        internal int serviceTypeOpeartor = default;
        internal int status = default;
        internal int statusOperator = default;
        internal int pendingOperation = default;
        internal int pendingOperationOperator = default;
        /// <summary>
        /// Time bounds come in From/Until and start/end pairs, each starting at DateTime.MinValue
        /// until assigned.
        /// </summary>
        internal System.DateTime pendingOperationTimeFrom = default;
        internal System.DateTime pendingOperationTimeUntil = default;
        internal System.DateTime startFrom = default;
        internal System.DateTime startUntil = default;
        internal string errorCode = default;
        internal int errorCodeOperator = default;
        internal string errorDescription = default;
        internal int errorDescriptionOperator = default;
        internal string uri = default;
        internal int uriOpeartor = default;
        internal System.DateTime startSuspend = default;
        internal System.DateTime endSuspend = default;
        internal string adapter = default;
        internal int adapterOperator = default;
        internal int groupingCriteria = default;
        internal int groupingMinCount = default;
        internal int maxMatches = default;
        /// <summary>
        /// This is an int, not a bool, and it stays 0 unless set.
        /// </summary>
        internal int isMasterMsgBox = default;
    }
}

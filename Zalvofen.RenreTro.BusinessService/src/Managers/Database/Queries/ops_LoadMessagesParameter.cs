/*
 * Holds the inputs for loading messages as plain internal fields, with no methods, constructors or
 * checks. Several string, int or Guid values sit next to an int field whose name ends in Operator
 * or Opeartor. Fields left unset keep their language defaults: Guid.Empty, null strings, zero ints
 * and DateTime.MinValue.
 */
using System;

namespace Zalvofen.RenreTro.BusinessService.Managers.Database.Queries
{
    class ops_LoadMessagesParameter
    {
        internal Guid accessorGuid;
        internal int multiMessageBox;
        internal Guid instanceId;
        internal Guid messageId;
        internal Guid referenceId;
        internal string hostName;
        internal int hostOperator;
        internal int serviceClass;
        internal int serviceClassOperator;
        internal Guid serviceType;
        internal int serviceTypeOpeartor;
        internal int instanceStatus;
        internal int instanceStatusOperator;
        /// <summary>
        /// Without a constructor or initializers, startFrom and startUntil both stay
        /// DateTime.MinValue unless assigned.
        /// </summary>
        internal DateTime startFrom;
        internal DateTime startUntil;
        internal string errorCode;
        internal int errorCodeOperator;
        internal string errorDescription;
        internal int errorDescriptionOperator;
        internal int messageStatus;
        internal int messageStatusOperator;
        internal string messageType;
        internal int messageTypeOperator;
        internal string uri;
        internal int uriOpeartor;
        internal string adapter;
        internal int adapterOperator;
        /// <summary>
        /// Like the other int fields, maxMatches and messageCount read as zero until assigned.
        /// </summary>
        internal int maxMatches;
        internal int messageCount;
    }
}

/*
 * Data holders for the orchestration metrics report and the port bindings behind it. Orchestration
 * gathers one orchestration's HTML report parts, counters and shape flow, and refers to its
 * Receiveports and Sendports lists. Each nested port entry joins an orchestration's logical port
 * to a physical port's adapter, address, host or handler, maps and pipelines.
 * orchestrationShapeDoes records one shape of that flow. All members are public fields with no
 * logic, so the code that fills them decides their contents and order.
 */
using System.Collections.Generic;
using System.Text;
using Zalvofen.BizTalkNoS.Addin.Validations;

namespace Zalvofen.BizTalkNoS.EntityObjects
{
    /// <summary>The orchestration metrics report: its HTML parts, counters and bound ports.</summary>
    public class Orchestration
    {
        public string typename;
        public long size;
        /// <summary>
        /// These builders start out null, so whoever fills the report must create each one before
        /// appending to it.
        /// </summary>
        public StringBuilder descriptionHeader;
        public StringBuilder descriptionHeaderStatistic;
        public StringBuilder description;
        public StringBuilder descriptionFooter;
        public string Htmlreport;
        public long persistentpoints;
        public long complexity;
        public bool errorhandling;
        public long warnings;
        /// <summary>
        /// orchflow and both port holders below are also null until assigned, unlike the lists
        /// inside Receiveports and Sendports.
        /// </summary>
        public List<orchestrationShapeDoes> orchflow;
        public Receiveports _receiveports;
        public Sendports _sendports;
    }

    /// <summary>Receive ports bound to an orchestration, as read from the management database.</summary>
    public class Receiveports
    {
        /// <summary>
        /// Created with the holder, so a holder with no bound ports can be iterated without a null
        /// check.
        /// </summary>
        public List<Receiveport> _receiveports = new List<Receiveport>();

        public class Receiveport
        {
            /// <summary>
            /// Fields prefixed Orchestration_ describe the logical side of the binding; the
            /// ReceivePort_ fields describe the physical port it is bound to.
            /// </summary>
            public string Orchestration_OrchestrationName;
            public string Orchestration_LogicalPortName;
            public string Orchestration_LogicalPortBindingType;
            public string ReceivePort_ReceivePortName;
            public string ReceivePort_ReceiveLocationName;
            public string ReceivePort_ReceiveLocationAdapter;
            public string ReceivePort_ReceiveLocationAdapterDetail;
            public string ReceivePort_ReceiveLocationAddress;
            public string ReceivePort_HostName;
            public string ReceivePort_MapName;
            public string ReceivePort_InDoc;
            public string ReceivePort_OutDoc;
            public string ReceivePort_ReceivePipeline;
            public string ReceivePort_SendPipeline;
        }
    }

    /// <summary>Send ports bound to an orchestration, as read from the management database.</summary>
    public class Sendports
    {
        /// <summary>
        /// Created with the holder like the receive list, so an empty Sendports can be iterated
        /// without a null check.
        /// </summary>
        public List<Sendport> _sendportports = new List<Sendport>();

        public class Sendport
        {
            /// <summary>
            /// Orchestration_ fields describe the logical side of the binding; the SendPort_ fields
            /// describe the physical send port, including its map direction.
            /// </summary>
            public string Orchestration_OrchestrationName;
            public string Orchestration_LogicalPortName;
            public string Orchestration_LogicalPortBindingType;
            public string SendPort_SendPortName;
            public string SendPort_SendPortAdapter;
            public string SendPort_SendPortAdapterDetail;
            public string SendPort_SendPortAddress;
            public string SendPort_SendHandler;
            public string SendPort_DynamicPort;
            public string SendPort_MapName;
            public string SendPort_MapDirection;
            public string SendPort_InDoc;
            public string SendPort_OutDoc;
            public string SendPort_ReceivePipeline;
            public string SendPort_SendPipeline;
        }
    }
}

namespace Zalvofen.BizTalkNoS.Addin.Validations
{
    /// <summary>One shape met while walking an orchestration: its name and whether it is nested.</summary>
    public class orchestrationShapeDoes
    {
        public string name;
        public bool innested;
    }
}

using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;
using System.Linq;

namespace Zalvofen.RenreTro.BusinessService.Utility.HPOM
{
    [GeneratedCodeAttribute("svcutil", "3.0.4506.30")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://schemas.hp.com/opr/ws/ServiceOperation/IncidentManagement/1/Incident")]
    public enum ActionStatus
    {
        unknown,
        notAvailable,
        available,
        running,
        succeeded,
        failed,
        discarded,
    }

    [GeneratedCodeAttribute("svcutil", "3.0.4506.30")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://schemas.hp.com/opr/ws/ServiceOperation/IncidentManagement/1/Incident")]
    public enum ActionType
    {
        AutomaticAction,

        OperatorAction,
    }

    [GeneratedCodeAttribute("svcutil", "3.0.4506.30")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://schemas.hp.com/opr/ws/ServiceOperation/IncidentManagement/1/Incident")]
    public enum EscalationStatus
    {
        notEscalated,
        escalationReceived,
        escalationSent,
    }

    [GeneratedCodeAttribute("svcutil", "3.0.4506.30")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://schemas.hp.com/opr/ws/ServiceOperation/IncidentManagement/1/IncidentFilter")]
    public enum DateOperators
    {
        to,
        from,
        at,
    }
}

using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.ServiceModel;
using System.Web.Services;
using System.Xml.Serialization;

namespace Zalvofen.RenreTro.BusinessService.ESB
{
    struct ActionName {
        internal const string  Save = "Save";
        internal const string SuccessfulResubmit = "SuccessfulResubmit";
        internal const string UnsuccessfulResubmit = "UnsuccessfulResubmit";
        internal const string Delete = "Delete";
        internal const string View = "View";
    }


    [GeneratedCodeAttribute("System.Xml", "4.0.30319.34230")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://schemas.microsoft.biztalk.practices.esb.com/itinerary")]
    public enum Stages
    {

        notSpecified,

        receiveInbound,

        receiveTransmit,

        sendTransmit,

        sendInbound,
    }



    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.33440")]
    public delegate void SubmitRequestCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
}

/*
 * Defines plain data holders with no behavior: a named, typed command parameter and a family of
 * broadcast message shapes. BroadcastMessage carries the four fields every message shares, and
 * nine internal subclasses each add the fields for one kind of action. Code holding a
 * BroadcastMessage reference can therefore carry any of them. Every member is an auto-property, so
 * nothing is shared between instances and no call order applies.
 */
using System;
using System.Data;
using System.Transactions;

namespace Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database
{
    /// <summary>
    /// Pairs a parameter name and an untyped value with an explicit SqlDbType from System.Data, so
    /// the SQL type travels with the value instead of being left to the value's runtime type.
    /// </summary>
    public class CommandParameter
    {
        public CommandParameter() { }
        public string Name { get; set; }
        /// <summary>
        /// Declared as object, so it can hold any value, including null.
        /// </summary>
        public object Value { get; set; }
        public SqlDbType Type { get; set; }
    }

    #region BroadcastMessage
    /// <summary>
    /// The base class is public while every subclass is internal, so outside code can only see the
    /// common fields.
    /// </summary>
    public class BroadcastMessage
    {
        #region Public fields
        /// <summary>
        /// Here Type is a free string, unlike the SqlDbType enum used by CommandParameter.Type.
        /// </summary>
        public string Type { get; set; }
        public string Environment { get; set; }
        public string Operation { get; set; }
        public string Text { get; set; }
        #endregion
    }
    #endregion

    #region AppAction BroadcastMessageApplicationAction Class
    /// <summary>
    /// Adds the name and kind of an application artifact to the common message fields.
    /// </summary>
    internal class BroadcastMessageApplicationAction : BroadcastMessage
    {
        #region Public fields
        public string Artifact { get; set; }
        public string ArtifactName { get; set; }
        #endregion
    }
    #endregion

    #region Broadcast Service Instance Action
    /// <summary>
    /// All service details, including the instance id, are kept as strings.
    /// </summary>
    internal class BroadcastMessageServiceInstanceAction : BroadcastMessage
    {
        #region Public fields       
        public string ServiceName { get; set; }
        public string ServiceClass { get; set; }
        public string ServiceStatus { get; set; }
        public string ServiceInstanceId { get; set; }
        public string DataAccessPart { get; set; }
        #endregion
    }
    #endregion

    #region Broadcast Host Action
    /// <summary>
    /// Shares the ServerName property name with BroadcastMessageServerAction, but the two classes
    /// are unrelated apart from their common base.
    /// </summary>
    internal class BroadcastMessageHostInstanceAction :BroadcastMessage
    {
        #region Public fields       
        public string HostName { get; set; }
        public string ServerName { get; set; }
        #endregion
    }
    #endregion

    #region Broadcast Server Action
    internal class BroadcastMessageServerAction : BroadcastMessage
    {
        #region Public fields       
        public string ServerType { get; set; }
        public string ServerName { get; set; }
        public string ServiceType { get; set; }
        public string ServiceName { get; set; }
        #endregion
    }
    #endregion

    #region  Broadcast ESB Action
    /// <summary>
    /// Holds the message, fault and resubmit details for an ESB action, alongside the application
    /// and service names.
    /// </summary>
    internal class BroadcastESBAction : BroadcastMessage
    {
        #region Public fields       
        public string MessageId { get; set; }
        public string ActionName { get; set; }
        public string ResubmitCode { get; set; }
        public string ResubmitMessage { get; set; }
        public string ResubmitUrl { get; set; }
       public string auditUserName { get; set; }
        public string faultID { get; set; }
        public string Application { get; set; }
        public string ServiceName { get; set; }
        #endregion
    }
    #endregion

    #region RenreTro Action
    internal class BroadcastRenreTroAction : BroadcastMessage
    {
        #region Public fields       
        public string ResourceName { get; set; }
        public string ResourceType { get; set; }
        public string ArtifactType { get; set; }
        public string ArtifactName { get; set; }
        public string Configuration { get; set; }
        public string Comment { get; set; }
        #endregion
    }
    #endregion

    #region Broadcast Tracking Manager Action
    internal class BroadcastTrackingManagerAction : BroadcastMessage
    {
        #region Public fields       
        public string AuditCategory { get; set; }
        public string ArtifactName { get; set; }
        public string ArtifactType { get; set; }
        public string TrackingEvent { get; set; }
        public string Name { get; set; }
        #endregion
    }
    #endregion
    #region BroadcastMessageRulesAction
    /// <summary>
    /// Identifies a rules policy by name and version, both kept as strings.
    /// </summary>
    internal class BroadcastMessageRulesAction : BroadcastMessage
    {
        public string policyName { get; set; }
        public string policyVersion { get; set; }
    }
    #endregion

    #region Broadcast Logic Apps action
    /// <summary>
    /// Locates a Logic App by its name, resource group and subscription.
    /// </summary>
    internal class BroadcastLogicAppsAction : BroadcastMessage
    {        
        public string LogicAppName { get; set; }         
        public string ResourceGroupName { get; set; }         
        public string Subscription { get; set; }
    }
    #endregion
 }

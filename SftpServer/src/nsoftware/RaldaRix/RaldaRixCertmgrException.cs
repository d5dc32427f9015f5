/*
 * Exception for Certmgr errors that adds no members to RaldaRixException. Each constructor passes
 * its arguments to the matching base constructor, including the serialization constructor.
 * GetObjectData only calls the base. The internal constructor wraps a ConnectionException.
 */
using System;

namespace nsoftware.RaldaRix {
  /// <summary>
  /// Used by RaldaRix Certmgr.
  /// </summary>
  [Serializable]
  public class RaldaRixCertmgrException : RaldaRixException {
    public RaldaRixCertmgrException() : base() { }
    public RaldaRixCertmgrException( string msg ) : base(msg) { }
    public RaldaRixCertmgrException( string msg, Exception e ) : base(msg, e) { }
    protected RaldaRixCertmgrException( System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context ) : base( info, context ) { }
    [System.Security.Permissions.SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
    public override void  GetObjectData( System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context ) { base.GetObjectData( info, context ); }
    internal RaldaRixCertmgrException( SftpServer.ConnectionException e) : base(e) { } 
  } //RaldaRixCertmgrException
}

/*
 * Connects callers that keep SSPI handles as plain objects to the SystemNTLM calls: each method
 * casts the objects to SecHandle, makes the call, and where the handles can change, copies them
 * back into ref parameters. AcquireAuthToken logs its inputs and output and runs one token step.
 * It then looks up the resulting user through GetSystemUser, which tries the context's names and
 * falls back to the credential's names.
 */
namespace SftpServer {

sealed class SspiHelper {

  public static void FreeContextHandles(ref object credentials, ref object context) {
    nsoftware.Sys.Internal.Public.SecHandle credentialsHandle;
    nsoftware.Sys.Internal.Public.SecHandle contextHandle;
    credentialsHandle = (nsoftware.Sys.Internal.Public.SecHandle)credentials;
    contextHandle = (nsoftware.Sys.Internal.Public.SecHandle)context;
    nsoftware.Sys.Internal.Public.SystemNTLM.FreeHandles(ref credentialsHandle, ref contextHandle);
    // The call updates local copies, so writing them back is what gives the caller the handle
    // values left after freeing.
    credentials = credentialsHandle;
    context = contextHandle;
  }

  public static string GetSystemUser(object context, object credentials) {
    string user;
    user = SspiHelper.QueryContextNames(context);
    // Falls back to the credential's names when BufferHelper.Hi returns true for the name read
    // from the context.
    if (BufferHelper.Hi(user)) {
            user = SspiHelper.QueryCredentialNames(credentials);
        }
    return user;
  }

  public static byte[] AcquireAuthToken(string authScheme, string remoteHost, string user, string domain, string password, byte[] inputToken, bool serverSide, ref object credentials, ref object securityContext, object schannelContext, bool extendedProtection, int flags, TextBuilder log) {
    byte[] token;
    nsoftware.Sys.Internal.Public.SecHandle credentialsHandle;
    nsoftware.Sys.Internal.Public.SecHandle contextHandle;
    nsoftware.Sys.Internal.Public.SecHandle schannelHandle;
    string systemUser;
    log.f("Getting authentication token (System SSPI).").f("\r\n");
    try {
      log.f("Parameters:").f("\r\n");
      log.f("\tauth=\"").f(authScheme).f("\", remote host=\"").f(remoteHost).f("\"");
      log.f(", user=\"").f(user).f("\", domain=\"").f(domain).f("\"");
      // The password itself is not logged, only its length or "null".
      log.f(", password(len)=\"").f((password == null) ? "null" : ("" + password.Length)).f("\"");
      log.f(", server side=\"").f(serverSide).f("\", credentials=\"").f((credentials == null) ? "null" : credentials.ToString()).f("\"");
      log.f(", security context=\"").f((securityContext == null) ? "null" : securityContext.ToString()).f("\", schannel context=\"").f((schannelContext == null) ? "null" : schannelContext.ToString()).f("\"");
      log.f(", extended protection=\"").f(extendedProtection).f("\", flags=\"").f(flags).f("\"").f("\r\n");
      if (inputToken != null && (inputToken.Length > 0)) {
        log.f("Input token - ");
        SspiAuthenticator.G(inputToken, log);
      }
      credentialsHandle = (nsoftware.Sys.Internal.Public.SecHandle)credentials;
      contextHandle = (nsoftware.Sys.Internal.Public.SecHandle)securityContext;
      schannelHandle = (nsoftware.Sys.Internal.Public.SecHandle)schannelContext;
      // The credential and context handles go in by ref, so state carries from one round of the
      // handshake to the next. schannelHandle is also passed by ref, but schannelContext is not a
      // ref parameter, so any change to it stays local.
      token = nsoftware.Sys.Internal.Public.SystemNTLM.GetAuthenticationToken(authScheme, remoteHost, user, domain, password, inputToken, serverSide, ref credentialsHandle, ref contextHandle, ref schannelHandle, extendedProtection,
                                                       flags);
      if (token != null && (token.Length > 0)) {
        log.f("Generated token - ");
        SspiAuthenticator.G(token, log);
      }
      // The user is looked up with the handles as this step left them, and is logged only when
      // BufferHelper.Hi returns false for it.
      systemUser = SspiHelper.GetSystemUser(contextHandle, credentialsHandle);
      if (!BufferHelper.Hi(systemUser)) {
        log.f("\tSystem User: ").f(systemUser).f("\r\n");
      }
      // Copying the handles back lets the next call, with the peer's next token, continue the same
      // context.
      credentials = credentialsHandle;
      securityContext = contextHandle;
      return token;
    } finally {
      // Runs on return or exception, so every attempt's log entry is closed.
      log.f("Finished getting authentication token (System SSPI).").f("\r\n");
    }
  }

  public static string QueryContextNames(object context) {
    nsoftware.Sys.Internal.Public.SecHandle contextHandle;
    contextHandle = (nsoftware.Sys.Internal.Public.SecHandle)context;
    return nsoftware.Sys.Internal.Public.SystemNTLM.QueryContextAttrNames(contextHandle);
  }

  public static string QueryCredentialNames(object credentials) {
    nsoftware.Sys.Internal.Public.SecHandle credentialsHandle;
    credentialsHandle = (nsoftware.Sys.Internal.Public.SecHandle)credentials;
    return nsoftware.Sys.Internal.Public.SystemNTLM.QueryCredentialsAttrNames(credentialsHandle);
  }
}

}

// Stand-in for System.DirectoryServices.AccountManagement (the Windows directory), which Mono lacks: the members the
// business layer and the troubleshooter call. A machine context finds this machine's local accounts and groups in the
// system's user and group databases (/etc/passwd, /etc/group); a local account's name is both its SAM account name and
// its Name. There is no domain controller here: a domain context (or one for another machine) throws
// PrincipalServerDownException, as the real assembly does when no server can be contacted.
using System.IO;
using System.Linq;

namespace System.DirectoryServices.AccountManagement
{
    public enum ContextType
    {
        Machine = 0,
        Domain = 1
    }

    public enum IdentityType
    {
        SamAccountName = 0,
        Name = 1
    }

    public class PrincipalContext : IDisposable
    {
        public PrincipalContext(ContextType contextType, string name) : this(contextType, name, null)
        {
        }

        public PrincipalContext(ContextType contextType, string name, string container)
        {
            if (contextType != ContextType.Machine || (name != null && !string.Equals(name, Environment.MachineName, StringComparison.OrdinalIgnoreCase)))
                throw new PrincipalServerDownException("The server could not be contacted.");
        }

        // The fields of the entry named so in a colon-separated account database (names compare as Windows compares
        // account names, ignoring case), or null.
        internal string[] Find(string database, string name)
        {
            return File.ReadLines(database).Select(line => line.Split(':'))
                .FirstOrDefault(fields => fields.Length > 2 && string.Equals(fields[0], name, StringComparison.OrdinalIgnoreCase));
        }

        public void Dispose()
        {
        }
    }

    public abstract class Principal : IDisposable
    {
        public string StructuralObjectClass { get; protected set; }

        // A user or else a group of that name.
        public static Principal FindByIdentity(PrincipalContext context, string identityValue)
        {
            return (Principal)UserPrincipal.FindByIdentity(context, IdentityType.SamAccountName, identityValue)
                ?? GroupPrincipal.FindByIdentity(context, IdentityType.Name, identityValue);
        }

        public void Dispose()
        {
        }
    }

    public class UserPrincipal : Principal
    {
        public string GivenName { get; private set; }

        public string Surname { get; private set; }

        // The user database keeps no e-mail address.
        public string EmailAddress { get; }

        public string VoiceTelephoneNumber { get; private set; }

        // The names and work phone come from the account's comment field (full name, room, work phone, home phone).
        public static UserPrincipal FindByIdentity(PrincipalContext context, IdentityType identityType, string identityValue)
        {
            string[] account = context.Find("/etc/passwd", identityValue);
            if (account == null)
                return null;
            string[] comment = (account.Length > 4 ? account[4] : "").Split(',');
            string[] fullName = comment[0].Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
            return new UserPrincipal
            {
                StructuralObjectClass = "user",
                GivenName = fullName.FirstOrDefault(),
                Surname = fullName.Skip(1).FirstOrDefault(),
                VoiceTelephoneNumber = comment.Length > 2 && comment[2].Length > 0 ? comment[2] : null
            };
        }
    }

    public class GroupPrincipal : Principal
    {
        public static GroupPrincipal FindByIdentity(PrincipalContext context, IdentityType identityType, string identityValue)
        {
            return context.Find("/etc/group", identityValue) == null ? null : new GroupPrincipal { StructuralObjectClass = "group" };
        }
    }

    public class PrincipalServerDownException : SystemException
    {
        public PrincipalServerDownException(string message) : base(message)
        {
        }
    }
}

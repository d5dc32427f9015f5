// Stand-in for Windows PowerShell's System.Management.Automation: the runspace and pipeline types the
// VS add-in (042) runs a script with. No PowerShell is here, so Invoke throws NotSupportedException.
using System;
using System.Collections.ObjectModel;

namespace System.Management.Automation
{
    public class PSObject
    {
    }
}

namespace System.Management.Automation.Runspaces
{
    public static class RunspaceFactory
    {
        public static Runspace CreateRunspace()
        {
            return new Runspace();
        }
    }

    public class Runspace
    {
        public void Open()
        {
        }

        public void Close()
        {
        }

        public Pipeline CreatePipeline()
        {
            return new Pipeline();
        }
    }

    public class Pipeline
    {
        private readonly CommandCollection commands = new CommandCollection();

        public CommandCollection Commands
        {
            get { return commands; }
        }

        public Collection<PSObject> Invoke()
        {
            throw new NotSupportedException("Windows PowerShell is not available here.");
        }
    }

    public class CommandCollection : Collection<string>
    {
        public void AddScript(string scriptContents)
        {
            Add(scriptContents);
        }
    }
}

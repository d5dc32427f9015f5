// Stand-in for Microsoft.Azure.Management.Logic.Models (Azure Logic Apps management SDK), which no registry serves.
// Only the members the code base calls.
namespace Microsoft.Azure.Management.Logic.Models
{
    public class Workflow { }
    public class WorkflowRun { }
    public class WorkflowRunAction { }
    public class WorkflowTrigger { }
    public class WorkflowTriggerHistory { }
    public class WorkflowVersion { }
}

/*
 * Wraps the single Dependencies object that ValidateRenreTroHealth reads and fills.
 */
namespace Zalvofen.RenreTro.TroubleshooterWindows.Entities
{
    public class Components
    {
        public Dependencies bt360Dependencies;

        public Dependencies Bt360Dependencies
        {
            get { return bt360Dependencies; }
            set { bt360Dependencies = value; }
        }
    }
}

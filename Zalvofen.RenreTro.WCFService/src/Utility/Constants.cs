/*
 * Holds an empty internal class with only a public no-argument constructor.
 */
namespace Zalvofen.RenreTro.WCFService.Utility
{
    class Constants
    {
        public Constants()
        {
        }
    }
}

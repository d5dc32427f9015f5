/*
 * Loads embedded PNG images by name from the assembly manifest, building a new Bitmap on every
 * access.
 */
using System.Drawing;

namespace Zalvofen.RenreTro.TroubleshooterWindows.Properties
{
    /// <summary>
    /// The images embedded from src/Resources (see the project file).
    /// </summary>
    internal static class Resources
    {
        internal static Bitmap BizTalkIcon => GetImage("BizTalkIcon.png");
        internal static Bitmap sql_server => GetImage("sql_server.png");
        internal static Bitmap warning => GetImage("warning.png");
        internal static Bitmap info => GetImage("info.png");

        internal static Bitmap GetImage(string name)
        {
            // The name is appended to a fixed prefix, so "info.png" reads the resource ending in
            // Resources.info.png, and an unknown name gives a null stream that the Bitmap
            // constructor rejects.
            return new Bitmap(typeof(Resources).Assembly.GetManifestResourceStream("Zalvofen.RenreTro.TroubleshooterWindows.Resources." + name));
        }
    }
}

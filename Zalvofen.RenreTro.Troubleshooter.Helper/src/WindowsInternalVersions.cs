namespace Zalvofen.RenreTro.Troubleshooter.Helper
{
    /// <summary>
    /// Version numbers compared by equality against windowsVersion. Client and server releases
    /// share values, for example 6.1 for both Windows 7 and Server 2008 R2.
    /// </summary>
    public struct WindowsInternalVersions
    {
        // Client OS Versions
        public const double Windows7 = 6.1; // Windows 7 version
        public const double Windows8 = 6.2; // Windows 8 version

        // Server OS versions 
        public const double Windows2008 = 6.0f; // Windows Server 2008 version
        public const double Windows2008R2 = 6.1; // Windows Server 2008 R2 version
        public const double Windows2012 = 6.2; // Window Server 2012 version
        public const double Windows2012R2 = 6.3; // Window Server 2012 R2 version
    }
}

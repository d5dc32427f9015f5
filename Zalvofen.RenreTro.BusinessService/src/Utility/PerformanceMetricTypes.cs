namespace Zalvofen.RenreTro.BusinessService.Utility
{
    /// <summary>
    /// Performance metric items. For known key(s), please refer to 
    /// http://msdn.microsoft.com/en-us/library/ee257039.aspx (BizTalk 2006)
    /// http://msdn.microsoft.com/en-us/library/bb226685.aspx (BizTalk 2009)
    /// http://msdn.microsoft.com/en-us/library/bb226891.aspx (BizTalk 2009)
    /// http://msdn.microsoft.com/en-us/library/bb246742.aspx (BizTalk 2010)
    /// http://msdn.microsoft.com/en-us/library/bb246862.aspx (BizTalk 2010)
    /// </summary>
    public struct PerformanceMetricTypes
    {
        /// <summary>
        /// Category names; note "SQL" is upper case while the field is Sql.
        /// </summary>
        public static string BizTalk = "BizTalk";
        public static string IIS = "IIS";
        public static string Sql = "SQL";
        public static string Windows = "Windows";


    }
}

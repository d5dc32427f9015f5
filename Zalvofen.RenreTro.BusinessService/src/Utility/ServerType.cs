namespace Zalvofen.RenreTro.BusinessService.Utility
{
    /// <summary>
    /// Kinds of monitored server; the names are stored and compared as text.
    /// </summary>
    public enum ServerType
    {
        BizTalk,
        Sql
    }
}

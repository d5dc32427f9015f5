namespace Zalvofen.RenreTro.BusinessService.V2.EDIMgmt
{
    /// <summary>
    /// Parameters of the DTA content lookup (BizTalkDTADb.GetTransactionSetContentDetails).
    /// </summary>
    internal struct bts_GetTransactionSetMessageContext_Params
    {
        internal string messageContentKey;
    }
}

namespace Zalvofen.RenreTro.InfoTrack.ActivitiesImpl.Throttling
{
    /// <summary>
    /// Only two stages are distinguished, so a reported throttle is always either publishing or
    /// delivery.
    /// </summary>
    internal enum ThrottlingType
    {
        /// <summary>
        /// It tells that the throttling occurred at publishing
        /// </summary>
        Publishing,
        /// <summary>
        /// It tells that the throttling occurred at delivery
        /// </summary>
        Delivery
    }
}

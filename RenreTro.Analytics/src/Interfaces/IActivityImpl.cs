namespace Zalvofen.RenreTro.Analytics.Interfaces
{
    /// <summary>
    /// Activity implementation interface
    /// </summary>
    internal interface IActivityImpl
    {
        /// <summary>
        /// Called before Execute, which does one unit of monitoring work; Dispose releases it.
        /// </summary>
        void Initialize();
        void Execute();
        void Dispose();
    }
}

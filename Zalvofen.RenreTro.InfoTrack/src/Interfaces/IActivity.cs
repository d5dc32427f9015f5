/*
 * Defines the timer-facing contract of an activity and its separate Initialize, Execute and
 * Dispose implementation contract.
 */
namespace Zalvofen.RenreTro.InfoTrack.Interfaces
{
    using System.Timers;

    internal interface IActivity
    {
        void StartActivity(int dueTime, int period);
        void StopActivity();
        /// <summary>
        /// The signature matches System.Timers.ElapsedEventHandler, so an implementer can attach
        /// this method directly to Timer.Elapsed.
        /// </summary>
        void TimerElapsed(object sender, ElapsedEventArgs e);
    }
    internal interface IActivityImpl
    {
        void Initialize();
        void Execute();
        /// <summary>
        /// This is a plain interface method, not IDisposable, so a using statement will not call
        /// it.
        /// </summary>
        void Dispose();
    }
}

/*
 * Contract for an activity started with a due time and period and stopped explicitly.
 */
using System.Timers;
namespace Zalvofen.RenreTro.Analytics.Interfaces
{
    /// <summary>
    /// Activity interface
    /// </summary>
    internal interface IActivity
    {
        void StartActivity(int dueTime,int period);
        void StopActivity();
        /// <summary>
        /// Its signature matches ElapsedEventHandler, so it can handle a System.Timers.Timer
        /// Elapsed event.
        /// </summary>
        void TimerElapsed(object sender, ElapsedEventArgs e);    }
}

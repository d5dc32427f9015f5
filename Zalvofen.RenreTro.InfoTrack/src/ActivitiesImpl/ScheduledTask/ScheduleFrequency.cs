// Schedule values as ScheduleDispatcher and ScheduleTaskExecutor read them: the values the business service's
// SchedulerHelper stores in ScheduleData (GetFrequencyType, GetFrequencySubdayType, weekday bit mask).
namespace Zalvofen.RenreTro.InfoTrack.ActivitiesImpl.ScheduledTask
{
    internal enum FrequencyType
    {
        Daily = 0x00000004,
        Weekly = 0x00000008,
        Monthly = 0x00000010
    }

    internal enum FrequencySubDayType
    {
        Once = 0x00000001,
        OnceAtScheduled = Once,
        Secondly = 0x00000002,
        SecondInterval = Secondly,
        Minutely = 0x00000004,
        MinuteInterval = Minutely,
        Hourly = 0x00000008,
        HourlyInterval = Hourly
    }

    internal enum FrequencyInterval
    {
        Sunday = 0x00000001,
        Monday = 0x00000002,
        Tuesday = 0x00000004,
        Wednesday = 0x00000008,
        Thursday = 0x00000010,
        Friday = 0x00000020,
        Saturday = 0x00000040
    }
}

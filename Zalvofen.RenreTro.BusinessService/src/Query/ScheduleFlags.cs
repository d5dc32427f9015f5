using System;

namespace Zalvofen.RenreTro.BusinessService.Query
{
    // Represent the week days of a receive location's recurrence (DaysOfWeek, OrdinalDayOfWeek columns).
    [Flags]
    internal enum BtsDayOfWeek
    {
        None = 0,
        Sunday = 1,
        Monday = 2,
        Tuesday = 4,
        Wednesday = 8,
        Thursday = 16,
        Friday = 32,
        Saturday = 64
    }

    // Represent the months of a receive location's recurrence (Months column).
    [Flags]
    internal enum Month
    {
        None = 0,
        January = 1,
        February = 2,
        March = 4,
        April = 8,
        May = 16,
        June = 32,
        July = 64,
        August = 128,
        September = 256,
        October = 512,
        November = 1024,
        December = 2048
    }
}

namespace Zalvofen.RenreTro.Analytics.ActivitiesImpl.Throttling
{
    /// <summary>
    /// The stage a throttling row belongs to (ThrottlingActivityImpl stores the name).
    /// </summary>
    internal enum ThrottlingType
    {
        Publish,
        Deliver
    }

    /// <summary>
    /// Values of the "Message publishing/delivery throttling state" counters, with the numbers the host-throttling plug-in's
    /// Publish/DeliveryThrottlingMonitorThresholdMetric enums give them).
    /// </summary>
    internal enum ThrottlingState
    {
        Off = 0,
        Throttling_Due_To_High_Message_Delivery_Rate = 1,
        Throttling_Due_To_High_Message_Publishing_Rate = 2,
        Throttling_Due_To_High_In_Process_Message_Count = 3,
        Throttling_Due_To_Process_Memory_Pressure = 4,
        Throttling_Due_To_Hypervisor_Level_Memory_Pressure = 5,
        Throttling_Due_To_Excessive_Average_Database_Size = 6,
        Throttling_Due_To_High_Database_Session = 8,
        Throttling_Due_To_Excessive_Thread_Count = 9
    }
}

/*
 * Queries WMI on a named server for Win32_Volume rows with DriveType 3 and turns each row into a
 * MonitoringDisk with whole-GB sizes and an integer free-space percentage. ConvertToGB and
 * GetDiskType are the private conversions it uses.
 */
using SELVETRO.Plugin.Common;
using SELVETRO.Plugin.Disks.Common.EntityObjects;
using System;
using System.Management;

namespace SELVETRO.Plugin.Disks
{
    class Helper
    {
        /// <summary>
        /// A new WmiManager is created on every call. If the query returns no rows, the result is
        /// an empty list.
        /// </summary>
        internal static MonitoringDisks GetMonitoringDisks(string serverName)
        {
            WmiManager manager = new WmiManager();
            MonitoringDisks monitoringDisks = new MonitoringDisks();

            ManagementObjectCollection moc = manager.ExecuteQuery("CIMV2",serverName,"SELECT * FROM Win32_Volume WHERE DriveType=3");

            foreach (ManagementObject wmiService in moc)
            {
                var totalSpaceGB = ConvertToGB(wmiService["Capacity"]);
                var totalFreeSpaceGB = ConvertToGB(wmiService["FreeSpace"]);
                // The percentage is computed from the already rounded GB values with integer
                // division. For example, 7 GB free of 30 GB gives 700/30 = 23. A volume whose
                // capacity or free space rounds to 0 GB reports 0%.
                var percentage = (totalSpaceGB == 0 || totalFreeSpaceGB == 0)
                    ? 0
                    : Convert.ToInt32((totalFreeSpaceGB*100)/totalSpaceGB);

                // The size strings append " GB" to the rounded integers. DeviceID, DriveLetter,
                // FileSystem and Label go through Convert.ToString, so null properties become
                // empty strings.
                monitoringDisks.Add(new MonitoringDisk{ driveDeviceID = Convert.ToString(wmiService["DeviceID"]), driveLetter = Convert.ToString(wmiService["DriveLetter"]), driveType = GetDiskType(Convert.ToString(wmiService["DriveType"])), fileSystem = Convert.ToString(wmiService["FileSystem"]), volumeName = Convert.ToString(wmiService["Label"]), capacity = totalSpaceGB + " GB", freeSpace = totalFreeSpaceGB + " GB", freeSpacePercentage = percentage, freeSpacePercentageFormatted = percentage + "%" });
            }

            return monitoringDisks;
        }
        private static Int32 ConvertToGB(Object data)
        {
            // Divides a byte count by 1024³ and rounds to the nearest integer, with ties going to
            // the even number. A null property converts to 0.
            return Convert.ToInt32((Convert.ToDouble(data)/Math.Pow(1024, 3)));
        }

        private static String GetDiskType(String diskType)
        {
            // Maps the numeric drive-type text to a label. Any code not listed falls into default
            // and is reported as "Unknown".
            switch (diskType)
            {
                case "0":
                    return "Unknown";
                case "1":
                    return "No Root Directory";
                case "2":
                    return "Removable Disk";
                case "3":
                    return "Local Disk";
                case "4":
                    return "Network Drive";
                case "5":
                    return "Compact Disk";
                case "6":
                    return "RAM Disk";
                default:
                    return "Unknown";
            }
        }
    }
}

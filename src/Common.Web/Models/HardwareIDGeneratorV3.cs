/*
 * Extends the second ID by appending the volume serial number of the system drive, found by
 * matching Win32_LogicalDisk's DeviceID to the SystemDrive environment variable, for example "C:".
 * The result begins with the second-version ID.
 */
using System;
using System.Collections.Generic;
using Common.Web.Models.Abstract;

namespace Common.Web.Models
{
    [Serializable]
    public class HardwareIDGeneratorV3 : HardwareIDGeneratorV2
    {
        public override string GetHardwareId()
        {
            string result = base.GetHardwareId();
            string systemDrive = Environment.GetEnvironmentVariable("SystemDrive");
            List<string> logicalDiskVolumeSerialNumber = GetDevicePropertyList("Win32_LogicalDisk", "VolumeSerialNumber", "DeviceID", systemDrive);
            
            result = Aggregate(new[] { result, Aggregate(logicalDiskVolumeSerialNumber) });

            return result;
        }
    }
}

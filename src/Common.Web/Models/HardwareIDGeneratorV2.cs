/*
 * Extends the first ID by appending the BIOS serial numbers directly, so every second-version ID
 * begins with the first-version ID of the same machine.
 */
using System;
using System.Collections.Generic;
using Common.Web.Models.Abstract;

namespace Common.Web.Models
{
    [Serializable]
    public class HardwareIDGeneratorV2 : HardwareIDGeneratorV1
    {
        public override string GetHardwareId()
        {
            string result = base.GetHardwareId();
            List<string> baseBoardSerialNumberAsList = GetDevicePropertyList("Win32_BIOS", SerialNumber);
            result = Aggregate(new[] { result, Aggregate(baseBoardSerialNumberAsList) });

            return result;
        }
    }
}

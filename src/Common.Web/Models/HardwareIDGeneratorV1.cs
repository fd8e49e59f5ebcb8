/*
 * Builds the first hardware ID by concatenating all baseboard serial numbers, then all processor
 * IDs, with no separator anywhere; for example, board "ABC" and processor "XYZ" give "ABCXYZ".
 */
using System;
using System.Collections.Generic;
using Common.Web.Models.Abstract;

namespace Common.Web.Models
{
    [Serializable]
    public class HardwareIDGeneratorV1 : HardwareInfoGenerator
    {
        public override string GetHardwareId()
        {
            List<string> baseBoardSerialNumberAsList = 
                GetDevicePropertyList("Win32_BaseBoard", SerialNumber);
            List<string> cpuProcessorIdAsList = 
                GetDevicePropertyList("Win32_Processor", "ProcessorId");

            string result = Aggregate(new[]
            {
                Aggregate(baseBoardSerialNumberAsList),
                Aggregate(cpuProcessorIdAsList)
            });

            return result;
        }
    }
}

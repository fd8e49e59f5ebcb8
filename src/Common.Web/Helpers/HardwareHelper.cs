/*
 * Builds hashed hardware ids and a readable description of the machine. Ids come from a
 * generator's string passed through CryptHelper's md5. Each description reads one WMI property
 * from every instance of a class and joins the answers with the Separator imported from
 * HardwareInfoGenerator.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Infrastructure.Interfaces;
using Common.Web.Models;
using static Common.Web.Models.Abstract.HardwareInfoGenerator;

namespace Common.Web.Helpers
{
    /// <summary>
    /// Hardware ids and the machine's description, read from WMI as the id generators do. Where
    /// WMI answers nothing the values are empty.
    /// </summary>
    public static class HardwareHelper
    {
        #region Public Members

        public static string GetHID(IHardwareIDGenerator generator)
        {
            // Only the md5 of the generator's id is returned, never the id itself.
            return CryptHelper.GetMd5Hash(generator.GetHardwareId());
        }

        /// <summary>
        /// The newest hardware id together with the name of the user.
        /// </summary>
        public static string GetUserHID()
        {
            // The user name is appended before hashing, so two accounts with different names on
            // one machine get different ids.
            return CryptHelper.GetMd5Hash(new HardwareIDGeneratorV3().GetHardwareId() + Environment.UserName);
        }

        public static string GetWindowsVersion() => GetProperties("Win32_OperatingSystem", "Caption");

        public static string GetDeviceModel() => GetProperties("Win32_ComputerSystem", "Model");

        public static string GetProcessorsNames() => GetProperties("Win32_Processor", "Name");

        /// <summary>
        /// TotalPhysicalMemory is a byte count, returned as the text WMI gives.
        /// </summary>
        public static string GetRam() => GetProperties("Win32_ComputerSystem", "TotalPhysicalMemory");

        public static string GetVideos() => GetProperties("Win32_VideoController", "Name");

        public static string GetCurrentResolution()
        {
            // Widths and heights are queried apart and paired by position with Zip, so 1920 and
            // 1080 give "1920x1080"; extras in the longer list are dropped.
            List<string> widths = GetDevicePropertyList("Win32_VideoController", "CurrentHorizontalResolution");
            List<string> heights = GetDevicePropertyList("Win32_VideoController", "CurrentVerticalResolution");

            return Aggregate(widths.Zip(heights, (width, height) => $"{width}x{height}"), Separator);
        }

        /// <summary>
        /// The modes WMI lists for the adapters, by caption, not only the current one.
        /// </summary>
        public static string GetAllResolutions() => GetProperties("CIM_VideoControllerResolution", "Caption");

        #endregion Public Members

        #region Private Members

        /// <summary>
        /// One property from each instance of the class, joined by Separator into a single string.
        /// </summary>
        private static string GetProperties(string fromWin32Class, string classItem)
        {
            return Aggregate(GetDevicePropertyList(fromWin32Class, classItem), Separator);
        }

        #endregion Private Members
    }
}

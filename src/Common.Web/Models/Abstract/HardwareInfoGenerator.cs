/*
 * Base for hardware-ID generators. The XmlInclude and KnownType attributes let XML and
 * data-contract serializers handle the three derived generators through a base-typed reference.
 * Shared helpers read one WMI property from every instance of a class, optionally filtered by one
 * equality test, and join the resulting strings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using System.Runtime.Serialization;
using System.Text;
using System.Xml.Serialization;
using Common.Infrastructure.Interfaces;

namespace Common.Web.Models.Abstract
{
    [XmlInclude(typeof(HardwareIDGeneratorV1))]
    [XmlInclude(typeof(HardwareIDGeneratorV2))]
    [XmlInclude(typeof(HardwareIDGeneratorV3))]
    [KnownType(typeof(HardwareIDGeneratorV1))]
    [KnownType(typeof(HardwareIDGeneratorV2))]
    [KnownType(typeof(HardwareIDGeneratorV3))]
    public abstract class HardwareInfoGenerator : IHardwareIDGenerator
    {
        internal const string Separator = ";";
        internal const string SerialNumber = "SerialNumber";

        #region Interface IHardwareIDGenerator implementation

        public abstract string GetHardwareId();

        #endregion

        #region Methods

        /// <summary>
        /// Joins the items with the separator placed only between them: {"A","B","C"} with ";"
        /// gives "A;B;C". An empty sequence gives "". The default separator concatenates the items
        /// directly.
        /// </summary>
        internal static string Aggregate(IEnumerable<string> stringList, string separator = "")
        {
            if (stringList != null && !stringList.Any())
            {
                return string.Empty;
            }

            StringBuilder builder = new StringBuilder();
            string[] collection = stringList.ToArray();
            for (int index = 0; index < collection.Length - 1; index++)
            {
                builder.Append(collection[index]).Append(separator);
            }
            builder.Append(collection[collection.Length - 1]);

            return builder.ToString();
        }

        internal static List<string> GetDevicePropertyList(string fromWin32Class, string classItemAdd,
            string classItemWhere = "", string classItemWhereValue = "")
        {
            List<string> result = new List<string>();

            string query = "SELECT * FROM " + fromWin32Class;
            // Backslashes and single quotes are escaped for the WQL string literal, so a value of
            // a'b is sent as 'a\'b'.
            string escapedWhereValue = classItemWhereValue?.Replace("\\", "\\\\").Replace("'", "\\'");
            // With a filter, the query reads, for example, SELECT * FROM Win32_LogicalDisk WHERE
            // DeviceID='C:'.
            string whereClause = string.IsNullOrEmpty(classItemWhere) ? string.Empty : $" WHERE {classItemWhere}='{escapedWhereValue}'";
            ManagementObjectSearcher searcher = new ManagementObjectSearcher(query + whereClause);

            try
            {
                foreach (ManagementObject wmiHD in searcher.Get())
                {
                    // Each matching instance contributes its trimmed property text. A null
                    // property makes ToString throw, which ends the loop through the catch and
                    // keeps only the items gathered so far.
                    result.Add(wmiHD[classItemAdd].ToString().Trim());
                }
            }
            catch (Exception)
            {
                //Ignore any exception
            }

            return result;
        }

        #endregion
    }
}

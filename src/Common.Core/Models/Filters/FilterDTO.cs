/*
 * Identifies one filter by ID and name, both fixed at construction. A new filter starts enabled,
 * and its blend mode stays at the enum's zero value until it is set.
 */
using Common.Core.Interfaces.Filters;
using MiplWrapper;

namespace Common.Core.Models.Filters
{
    public class FilterDTO : IFilterDTO
    {
        public const string LensCorrectionName = "LensCorrection";
        public const string DodgeBurnName = "DodgeBurn";

        public FilterDTO(uint id, string name)
        {
            ID = id;
            Name = name;
        }

        public uint ID { get; }
        public string Name { get; }
        public bool IsEnabled { get; set; } = true;
        public MiplBlendMode BlendMode { get; set; }
    }
}

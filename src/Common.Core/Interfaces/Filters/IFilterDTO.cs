/*
 * A filter on a layer; LayersManager finds filters by ID or by Name.
 */
using MiplWrapper;

namespace Common.Core.Interfaces.Filters
{
    public interface IFilterDTO
    {
        uint ID { get; }
        string Name { get; }
        bool IsEnabled { get; set; }
        MiplBlendMode BlendMode { get; set; }
    }
}

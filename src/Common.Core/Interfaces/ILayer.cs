using System.Collections.Generic;
using System.Windows.Media;
using Common.Core.Enums;
using Common.Core.Interfaces.Filters;
using Common.Infrastructure.Enums;
using MiplWrapper;

namespace Common.Core.Interfaces
{
    /// <summary>
    /// A layer of a document; it is also the layout its mask is painted on.
    /// </summary>
    public interface ILayer : ILayout
    {
        new string Name { get; set; }
        LayerTypeEnum LayerType { get; }
        LayerEnabledEnum LayerEnabled { get; set; }
        double Opacity { get; set; }
        double FiltersAmount { get; set; }
        MiplBlendMode BlendMode { get; set; }
        ImageMappingModes ImageMappingMode { get; set; }
        IMiplImage Image { get; set; }
        string ImageSource { get; set; }
        IMiplImage Mask { get; set; }
        Matrix Transform { get; set; }
        IList<IFilterDTO> Filters { get; }
    }
}

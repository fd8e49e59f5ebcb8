/*
 * Holds one document layer. ID and type are fixed when it is created, while name, pixels, mask,
 * source key, blend settings, transform and filter list stay editable.
 */
using System.Collections.Generic;
using System.Windows.Media;
using Common.Core.Enums;
using Common.Core.Interfaces;
using Common.Core.Interfaces.Filters;
using Common.Infrastructure.Enums;
using MiplWrapper;

namespace Common.Core.Models.Documents
{
    public class Layer : ILayer
    {
        public Layer(uint id, string name, LayerTypeEnum layerType)
        {
            ID = id;
            Name = name;
            LayerType = layerType;
        }

        public uint ID { get; }
        public string Name { get; set; }
        public LayerTypeEnum LayerType { get; }
        /// <summary>
        /// A new layer starts enabled, at opacity and filters amount 1, with normal blending and
        /// stretch-fill mapping, and with no image or mask.
        /// </summary>
        public LayerEnabledEnum LayerEnabled { get; set; } = LayerEnabledEnum.Enable;
        public double Opacity { get; set; } = 1;
        public double FiltersAmount { get; set; } = 1;
        public MiplBlendMode BlendMode { get; set; } = MiplBlendMode.Normal;
        public ImageMappingModes ImageMappingMode { get; set; } = ImageMappingModes.StretchFill;
        public IMiplImage Image { get; set; }
        public string ImageSource { get; set; }
        public IMiplImage Mask { get; set; }
        /// <summary>
        /// Identity means no move, scale or rotation.
        /// </summary>
        public Matrix Transform { get; set; } = Matrix.Identity;
        public IList<IFilterDTO> Filters { get; } = new List<IFilterDTO>();
    }
}

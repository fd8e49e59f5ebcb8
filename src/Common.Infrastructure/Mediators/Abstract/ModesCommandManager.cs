/*
 * Declares the commands for tool modes: adjusting the brush, switching brush or erase modes,
 * confirming a tool's work, and rotating or resetting the crop. Every property has a protected
 * setter, so only a subclass can assign the mediator instances. All are parameterless except
 * CropRotate.
 */
using Common.Infrastructure.Mediators.Base;

namespace Common.Infrastructure.Mediators.Abstract
{
    public abstract class ModesCommandManager
    {
        /// <summary>
        /// Size, softness and opacity each come as a Decrease/Increase pair; the DnB, Erase and CnS
        /// suffixes repeat the size pairs as separate commands, and CnS repeats the softness pair
        /// too.
        /// </summary>
        public abstract CommandMediator DecreaseBrushSize { get; protected set; }
        public abstract CommandMediator IncreaseBrushSize { get; protected set; }
        public abstract CommandMediator DecreaseBrushSizeDnB { get; protected set; }
        public abstract CommandMediator IncreaseBrushSizeDnB { get; protected set; }
        public abstract CommandMediator DecreaseBrushSoftness { get; protected set; }
        public abstract CommandMediator IncreaseBrushSoftness { get; protected set; }
        public abstract CommandMediator DecreaseBrushOpacity { get; protected set; }
        public abstract CommandMediator IncreaseBrushOpacity { get; protected set; }
        public abstract CommandMediator ChangeBrushMode { get; protected set; }
        public abstract CommandMediator ChangeEraseMode { get; protected set; }
        /// <summary>
        /// There is one Done command per tool mode, from crop through move.
        /// </summary>
        public abstract CommandMediator CropDone { get; protected set; }
        public abstract CommandMediator TransformDone { get; protected set; }
        public abstract CommandMediator CloneStampDone { get; protected set; }
        public abstract CommandMediator EraseDone { get; protected set; }
        public abstract CommandMediator BrushDone { get; protected set; }
        public abstract CommandMediator RadialDone { get; protected set; }
        public abstract CommandMediator GradientDone { get; protected set; }
        public abstract CommandMediator DodgeAndBurnDone { get; protected set; }
        public abstract CommandMediator MoveDone { get; protected set; }
        public abstract CommandMediator DecreaseBrushSizeErase { get; protected set; }
        public abstract CommandMediator IncreaseBrushSizeErase { get; protected set; }
        public abstract CommandMediator DecreaseBrushSizeCnS { get; protected set; }
        public abstract CommandMediator IncreaseBrushSizeCnS { get; protected set; }
        public abstract CommandMediator DecreaseBrushSoftnessCnS { get; protected set; }
        public abstract CommandMediator IncreaseBrushSoftnessCnS { get; protected set; }
        /// <summary>
        /// The only command here that carries an argument, a double.
        /// </summary>
        public abstract ParametricCommandMediator<double> CropRotate { get; protected set; }
        public abstract CommandMediator ResetCropControl { get; protected set; }
        public abstract CommandMediator ChangeDodgeBurnBrushMode { get; protected set; }
    }
}

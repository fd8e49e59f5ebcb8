// Stand-in for the native Mipl image engine (not rebuilt here): only the types and the few calls
// the program makes. It keeps what it is given and returns images of the right size; no pixel work.
namespace MiplWrapper
{
    public enum MiplContext
    {
        MIPLCONTEXT_DAM
    }

    public enum MiplBlendMode
    {
        Normal,
        Multiply,
        Screen,
        Overlay
    }

    public class BrushSettingWrapper
    {
    }

    public class MaskSettingWrapper
    {
    }

    public class LinearGradientSettingWrapper
    {
    }

    public class RadialGradientSettingWrapper
    {
    }
}

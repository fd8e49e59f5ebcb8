/*
 * Views the app can navigate to, starting with None at 0.
 */
namespace Common.Infrastructure.Enums
{
    public enum NavigationToViewEnum
    {
        None,
        Login,
        Onboarding,
        Gallery,
        /// <summary>
        /// LibraryView shares Gallery's value 3, so ImageView becomes 4 and later values do not
        /// shift.
        /// </summary>
        LibraryView = Gallery,
        ImageView,
        Preview,
        Picker,
        Move,
        Brush,
        GradientMask,
        RadialMask,
        Clone,
        Erase,
        Crop,
        Denoise,
        LuminosityMask,
        DodgeBurn,
        SunRays,
        SetOrientation,
        PlaceCenter
    }
}

/*
 * Code-behind for the onboarding view; it only loads its XAML.
 */
using System.Windows.Controls;

namespace Sydalin.DAM.Onboarding.Views
{
    public partial class OnboardingMainView : UserControl
    {
        public OnboardingMainView() => InitializeComponent();
    }
}

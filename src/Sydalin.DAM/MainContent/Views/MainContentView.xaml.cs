/*
 * Code-behind for the main content view; it only loads its XAML.
 */
using System.Windows.Controls;

namespace Sydalin.DAM.MainContent.Views
{
    public partial class MainContentView : UserControl
    {
        public MainContentView() => InitializeComponent();
    }
}

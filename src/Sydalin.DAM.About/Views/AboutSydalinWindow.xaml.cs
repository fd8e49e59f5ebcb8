/*
 * Builds the about window and makes the application's main window its owner.
 */
namespace Sydalin.DAM.About.Views
{
    using Sydalin.DAM.About.ViewModels;
    using System.Windows;

    /// <summary>
    /// Interaction logic for AboutSydalinWindow.xaml
    /// </summary>
    public partial class AboutSydalinWindow : Window
    {
        public AboutSydalinWindow()
        {
            InitializeComponent();
            // Passing the window's Close method lets the view model's close command shut this
            // window.
            this.DataContext = new AboutWindowViewModel(this.Close);
            Owner = Application.Current.MainWindow;
        }
    }
}

using System.Windows;

namespace Farro
{
    /// <summary>
    /// Start menu. Each calculation window opens over it, and its «В меню» closes it back here.
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
        }

        private void FPlate_Click(object sender, RoutedEventArgs e) { Open(new FPlateWindow()); }
        private void RBeam_Click(object sender, RoutedEventArgs e) { Open(new RBeamWindow()); }
        private void TBeam_Click(object sender, RoutedEventArgs e) { Open(new TBeamWindow()); }
        private void RColumn_Click(object sender, RoutedEventArgs e) { Open(new RColumnWindow()); }
        private void Wall_Click(object sender, RoutedEventArgs e) { Open(new WallWindow()); }

        private void Open(Window window)
        {
            window.Owner = this;
            window.ShowDialog();
        }
    }
}

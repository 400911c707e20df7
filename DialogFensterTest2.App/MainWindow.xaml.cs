/*
 * Code-behind of the main window; its constructor only builds the layout declared in XAML.
 */
using System.Windows;

namespace DialogFensterTest2.App
{
    /// <summary>
    /// Interaktionslogik für "MainWindow.xaml"
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
        }
    }
}

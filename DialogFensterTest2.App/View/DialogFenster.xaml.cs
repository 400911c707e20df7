using System.Linq;
using System.Windows;

namespace DialogFensterTest2.View
{
    /// <summary>
    /// Fenster für Dialoge und Fenster der Fensterdienste; zeigt die Ansicht zum Typ seines ViewModels (DataContext)
    /// </summary>
    public partial class DialogFenster : Window
    {
        public DialogFenster(string windowname, object datacontext, SizeToContent AutoGroesse, WindowStartupLocation StartPosition)
        {
            InitializeComponent();
            Title = windowname;
            DataContext = datacontext;
            SizeToContent = AutoGroesse;
            WindowStartupLocation = StartPosition;
        }

        public bool AsSpsModalDialog { get; set; }

        /// <summary>
        /// Liefert das offene Fenster, dessen DataContext owner ist, sonst das Hauptfenster
        /// </summary>
        public Window FindOwnerWindow(object owner)
        {
            var window = Application.Current.Windows.Cast<Window>().FirstOrDefault(x => x != this && x.DataContext == owner);
            return window ?? Application.Current.MainWindow;
        }
    }
}

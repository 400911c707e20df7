/*
 * Backs a folder-picker dialog that browses the file system one level at a time. Verzeichnisse
 * holds the entries currently listed: the drive roots at first, later the subfolders of
 * GewaehltesVerzeichnis. OeffneVerzeichnis replaces the list with the subfolders of a path, and
 * OrdnerZurueck moves to the parent or back to the drive list. OK copies the current selection
 * into Ergebnis before closing through the dialog service, and failures while reading a folder are
 * reported in a modal OKDialogViewModel dialog.
 */
using DialogFensterTest2.ViewModel.Instrastructure;
using DialogFensterTest2.ViewModel.Services;
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Diagnostics;
using System.Windows.Input;

namespace DialogFensterTest2.ViewModel
{
    public class OrdnerBrowserViewModel : ViewModelBase
    {
        private ObservableCollection<string> _Verzeichnisse;

        private string _GewaehltesVerzeichnis;

        private ICommand _OrdnerZurueck;
        private ICommand _OeffneVerzeichnis;

        private string _Ergebnis;
        private ICommand _OK;

        public OrdnerBrowserViewModel()
        {
            // The property is set first, then the backing field is replaced without a
            // notification; the drive names go into this second collection, which is the one the
            // getter returns.
            Verzeichnisse = new ObservableCollection<string>();

            _Verzeichnisse = new ObservableCollection<string>();
            DriveInfo[] Laufwerke = DriveInfo.GetDrives();

            foreach(DriveInfo Laufwerk in Laufwerke)
            { 
                    Verzeichnisse.Add(Laufwerk.Name);
            }

            // Starts empty rather than null, so the Length check in OrdnerZurueck_Execute works
            // before any folder has been opened, and OK at that point yields an empty Ergebnis.
            _GewaehltesVerzeichnis = "";
        }

        public ObservableCollection<string> Verzeichnisse
        {
            get
            {
                return _Verzeichnisse;
            }
            set
            {
                _Verzeichnisse = value;
                RaisePropertyChanged("Verzeichnisse");
            }
        }


        public string GewaehltesVerzeichnis
        {
            get
            {
                // Null and empty both read as an empty string, so bindings never receive null.
                if (string.IsNullOrEmpty(_GewaehltesVerzeichnis))
                    return "";

                return _GewaehltesVerzeichnis;
            }
            set
            {
                _GewaehltesVerzeichnis = value;
                RaisePropertyChanged("GewaehltesVerzeichnis");

                Debug.WriteLine("gesettet");
            }
        }

        public ICommand OrdnerZurueck
        {
            get
            {
                if (_OrdnerZurueck == null)
                    _OrdnerZurueck = new RelayCommand(OrdnerZurueck_Execute, o => true);

                return _OrdnerZurueck;
            }
        }

        private void OrdnerZurueck_Execute(object obj)
        {

            // A drive root name such as "C:\" has exactly three characters, so going back from a
            // drive root lists the drives again; the selection keeps its value, so pressing back
            // once more repeats the same listing.
            if (_GewaehltesVerzeichnis.Length == 3) // Es handelt sich um ein LAufwerk
            {
                Verzeichnisse.Clear();

                DriveInfo[] Laufwerke = DriveInfo.GetDrives();

                foreach (DriveInfo Laufwerk in Laufwerke)
                {
                    Verzeichnisse.Add(Laufwerk.Name);
                }

            }
            else
            {


                // Before anything has been opened the selection is empty, and going back does
                // nothing.
                if (!string.IsNullOrEmpty(_GewaehltesVerzeichnis))
                {
                  // For "C:\Daten\Musik" the parent is "C:\Daten", and the listing is reloaded
                  // through the same method used for opening a folder, which sets the selection
                  // once more.
                  var parent = new DirectoryInfo(_GewaehltesVerzeichnis).Parent.FullName;
                    GewaehltesVerzeichnis = parent;
                    OeffneVerzeichnis_Execute(parent);
                }
            }
        }
        public ICommand OeffneVerzeichnis
        {
            get
            {
                if (_OeffneVerzeichnis == null)
                    _OeffneVerzeichnis = new RelayCommand(OeffneVerzeichnis_Execute, o => true);

                return _OeffneVerzeichnis;
            }
        }

        private void OeffneVerzeichnis_Execute(object obj)
        {
            try
            { 
                var Pfad = (string)obj;

                // Subfolders are read first, so a missing or unreadable path, or a parameter that
                // is not a string, throws before the updates below and leaves both the selection
                // and the list unchanged.
                var Unterverzeichnisse = Directory.GetDirectories(Pfad);

                GewaehltesVerzeichnis = Pfad; // Erst, wenn sich das Verzeichnis lesen ließ

                // The list is cleared and refilled in place, so the same bound collection instance
                // stays in use and each Add notifies the view.
                Verzeichnisse.Clear();
                foreach (var Eintrag in Unterverzeichnisse)
                {
                    Verzeichnisse.Add(Eintrag);
                }
            }
            catch (Exception Fehler)
            {
                var service = ServiceContainer.GetService<IDialogWindowService>();

                // The exception's message is appended after a line break and shown in a modal OK
                // dialog, whose own OK command closes it again.
                OKDialogViewModel Dialog = new OKDialogViewModel();
                Dialog.Meldung = "Verzeichnis konnte nicht geöffnet werden. Fehlermeldung:" + Environment.NewLine + Fehler.Message;


             service.ShowModalDialog("", Dialog, this, true, false, WindowStyle.None, ResizeMode.NoResize, 500, SizeToContent.Height, WindowStartupLocation.CenterOwner, "");
            }
        }


        public string Ergebnis
        {
            get
            {
                return _Ergebnis;
            }
            set
            {
                _Ergebnis = value;
                RaisePropertyChanged("Ergebnis");
            }
        }
        public ICommand OK
        {
            get
            {
                if (_OK == null)
                    _OK = new RelayCommand(OK_Execute, o => true);

                return _OK;
            }
        }

        private void OK_Execute(object obj)
        {
            // Ergebnis is filled just before closing, so the opener reads the selected path, or an
            // empty string if no folder was opened.
            Ergebnis = GewaehltesVerzeichnis;
            var service = ServiceContainer.GetService<IDialogWindowService>();
            service.CloseDialog(this);
        }
    }
}

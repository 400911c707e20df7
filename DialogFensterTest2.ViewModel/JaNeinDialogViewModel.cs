/*
 * Backs a yes/no question dialog: the view shows Frage and binds two buttons to the Ja and Nein
 * commands. Either command stores the answer in Ergebnis and then asks the dialog service from the
 * service container to close the dialog, so the opener can read Ergebnis once the dialog is gone.
 */
using DialogFensterTest2.ViewModel.Instrastructure;
using DialogFensterTest2.ViewModel.Services;
using System.Windows.Input;

namespace DialogFensterTest2.ViewModel
{
    public class JaNeinDialogViewModel: ViewModelBase
    {
        private string _Frage;
        private bool _Ergebnis;

        private ICommand _Ja;
        private ICommand _Nein;

        public JaNeinDialogViewModel()
        {

        }

        public string Frage
        {
            get
            {
                return _Frage;
            }
            set
            {
                _Frage = value;
                RaisePropertyChanged("Frage");
            }
        }

        public bool Ergebnis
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
        /// <summary>
        /// Created on first access and then cached, so every binding receives the same command
        /// instance.
        /// </summary>
        public ICommand Ja
        {
            get
            {
                if (_Ja == null)
                    _Ja = new RelayCommand(Ja_Execute);

                return _Ja;
            }
        }

        private void Ja_Execute(object obj)
        {
            // Set before closing, so the answer is already in place when code waiting on the
            // dialog continues.
            Ergebnis = true;
            var service = ServiceContainer.GetService<IDialogWindowService>();
            service.CloseDialog();
        }

        public ICommand Nein
        {
            get
            {
                if (_Nein == null)
                    _Nein = new RelayCommand(Nein_Execute);

                return _Nein;
            }
        }

        private void Nein_Execute(object obj)
        {
            // Same order as Ja_Execute, but with false as the answer.
            Ergebnis = false;
            var service = ServiceContainer.GetService<IDialogWindowService>();
            service.CloseDialog();
        }

    }
}

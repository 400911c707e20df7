/*
 * Backs a simple message dialog: the view shows Meldung, and the OK command, created on first
 * access and then cached, closes the dialog through the dialog service taken from the service
 * container.
 */
using DialogFensterTest2.ViewModel.Instrastructure;
using DialogFensterTest2.ViewModel.Services;
using System.Windows.Input;

namespace DialogFensterTest2.ViewModel
{
    public class OKDialogViewModel: ViewModelBase
    {
        private string _Meldung;
        private ICommand _OK;

        public OKDialogViewModel()
        {

        }


        public string Meldung
        {
            get
            {
                return _Meldung;
            }
            set
            {
                _Meldung = value;
                RaisePropertyChanged("Meldung");
            }
        }


        public ICommand OK
        {
            get
            {
                if (_OK == null)
                    _OK = new RelayCommand(OK_Execute);

                return _OK;
            }
        }

        private void OK_Execute(object obj)
        {
            // Passes this view model to CloseDialog, unlike the parameterless call used by the
            // yes/no dialog.
            var service = ServiceContainer.GetService<IDialogWindowService>();
            service.CloseDialog(this);
        }
    }
}

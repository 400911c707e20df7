/*
 * Holds one content object for a dialog window and raises a change notification whenever it is
 * replaced, so a bound view can swap what it shows.
 */
using DialogFensterTest2.ViewModel.Instrastructure;

namespace DialogFensterTest2.ViewModel
{
    public class DialogFensterViewModel : ViewModelBase
    {
        private object _Content = null;

        public DialogFensterViewModel(ViewModelBase vm)
        {

        }



        public object Content
        {
            get
            {
                return _Content;
            }
            set
            {
                _Content = value;
                RaisePropertyChanged("Content");
            }
        }
    }
}

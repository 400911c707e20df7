/*
 * Holds a dialog class whose ZeigeDialog ignores its title and always returns "Hallo".
 */
using DialogFensterTest2.ViewModel.Services;

namespace DialogFensterTest2.App.MeinFenster
{
    public class MeinDialog
    {
        public MeinDialog()
        {
        }


        public string ZeigeDialog(string Titel)
        {
            return "Hallo";
        }
    }


}

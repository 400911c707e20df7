/*
 * Shows DialogFenster windows modally and closes windows on behalf of view models. ShowModalDialog
 * builds and configures a window, tracks it as the current dialog while it is open, and restores
 * the previously tracked window after ShowDialog returns, so a dialog opened from another dialog
 * unwinds back to its parent. CloseDialog(vm) finds windows by their DataContext, while the
 * parameterless CloseDialog closes whichever dialog is currently tracked.
 */
using DialogFensterTest2.View;
using DialogFensterTest2.ViewModel.Services;

using System.Linq;
using System.Windows;

namespace DialogFensterTest2.App.Services
{
    public class DialogWindowService : IDialogWindowService
    {
        public DialogWindowService()
        {
        }

        /// <summary>
        /// The dialog currently shown by ShowModalDialog, or null when none is open; nested dialogs
        /// are remembered through the local vorherigesFenster instead of a collection.
        /// </summary>
        DialogFenster _AktuellesFenster;
        public bool ShowModalDialog(string windowname, object datacontext, object owner, bool topMost, bool showInTaskbar, DialogFensterTest2.ViewModel.Services.WindowStyle WindowStil, DialogFensterTest2.ViewModel.Services.ResizeMode Resize, int Width, DialogFensterTest2.ViewModel.Services.SizeToContent AutoGroesse, DialogFensterTest2.ViewModel.Services.WindowStartupLocation StartPosition, string Titel)
        {
            // The view-model enums are cast by numeric value to the WPF enums, so their members
            // must keep the same underlying values.
            DialogFenster window = new DialogFenster(windowname, datacontext, (System.Windows.SizeToContent)AutoGroesse, (System.Windows.WindowStartupLocation)StartPosition);
            var vorherigesFenster = _AktuellesFenster; // Ein Dialog kann einen weiteren öffnen
            _AktuellesFenster = window;

            window.Topmost = topMost;
            window.ShowInTaskbar = showInTaskbar;
            window.WindowStyle = (System.Windows.WindowStyle)WindowStil;
            window.ResizeMode = (System.Windows.ResizeMode)Resize;
            window.Owner = window.FindOwnerWindow(owner);
            window.SizeToContent = (System.Windows.SizeToContent)AutoGroesse;
            window.Width = Width;
            window.Title = Titel;

            // The call runs on the UI thread through the dispatcher and blocks until the window
            // closes; the tracked window is reset only after ShowDialog returns.
            return (bool)Application.Current.Dispatcher.Invoke(() =>
            {
                var result = window.ShowDialog();
                _AktuellesFenster = vorherigesFenster;

                return result;
            });

        }

        /// <summary>
        /// The lookup has three steps: an exact DataContext match first, then a single window whose
        /// DataContext has the same type, and if several match, every window of that type is
        /// closed. SingleOrDefault throws if two windows share the same view model instance.
        /// </summary>
        public void CloseDialog(object vm)
        {
            //This will close all windows of the type if mvvm binding is off:
            var window = Application.Current.Windows.Cast<Window>().SingleOrDefault(x => x.DataContext == vm);
            if (window == null)
            {
                var gleicherTyp = Application.Current.Windows.Cast<Window>().Where(x => x.DataContext?.GetType() == vm.GetType()).ToList();
                window = gleicherTyp.Count == 1 ? gleicherTyp[0] : null; // Mehrere: die Schleife unten schließt alle
            }

            if (window == null)
            {
                // The window list is copied with ToList before closing, because closing a window
                // removes it from Application.Current.Windows during the loop.
                foreach (Window Fenster in Application.Current.Windows.Cast<object>().ToList())
                {
                    if (Fenster.DataContext != null && Fenster.DataContext.GetType() == vm.GetType())
                    {
                        Fenster.Close();
                    }

                }
            }
            else
            {
                window?.Close();
            }
        }

        /// <summary>
        /// Does nothing when no dialog is open.
        /// </summary>
        public void CloseDialog()
        {
            _AktuellesFenster?.Close();
        }
    }


}

/*
 * Opens DialogFenster windows non-modally as borderless, fixed-size windows centred on their
 * owner, and closes them for view models. OpenWindow remembers the last window it opened, which
 * the parameterless CloseWindow then closes. CloseWindow(vm) searches the open windows by
 * DataContext instance first and then by DataContext type.
 */
using DialogFensterTest2.View;
using DialogFensterTest2.ViewModel.Services;

using System;
using System.Windows;
using System.Linq;

namespace DialogFensterTest2.App.Services
{
    public class WindowService : IWindowService
    {

        
        public WindowService()
        {

        }

        /// <summary>
        /// The last window opened by OpenWindow; it is never cleared, so after that window closes
        /// it still refers to the closed window.
        /// </summary>
        DialogFenster _AktuellesFenster;
        public bool OpenWindow(string windowname, object datacontext, object owner, bool topMost = false, bool showInTaskbar = true)
        {
            // The constructor's WidthAndHeight and CenterScreen are overwritten below with Height
            // and CenterOwner.
            DialogFenster window = new DialogFenster(windowname, datacontext, System.Windows.SizeToContent.WidthAndHeight, System.Windows.WindowStartupLocation.CenterScreen);



            window.Topmost = topMost;
            window.ShowInTaskbar = showInTaskbar;

            window.WindowStyle = System.Windows.WindowStyle.None;
            window.ResizeMode = System.Windows.ResizeMode.NoResize;
            window.SizeToContent = System.Windows.SizeToContent.Height;

            window.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;
            window.Owner = window.FindOwnerWindow(owner);

            window.AsSpsModalDialog = false;

            // Show returns immediately, so OpenWindow always returns true without waiting for the
            // window.
            Application.Current.Dispatcher.Invoke(() =>
            {
                window.Show();
            });

            _AktuellesFenster = window;

            return true;
        }

        /// <summary>
        /// Uses the same three-step lookup as DialogWindowService.CloseDialog(vm), including the
        /// exception from SingleOrDefault when two windows share one view model instance.
        /// </summary>
        public void CloseWindow(object vm)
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
        /// Throws when OpenWindow has never been called.
        /// </summary>
        public void CloseWindow()
        {
            if (_AktuellesFenster != null)
            {
                _AktuellesFenster.Close();
            }
            else
            {
                throw new Exception("Win was nothing!!!");
            }
        }
    }
}

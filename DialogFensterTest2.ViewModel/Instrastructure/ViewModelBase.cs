/*
 * Supplies the change notification and disposal shared by every view model here. Subclasses call
 * RaisePropertyChanged from their setters. That call reaches whatever handlers the view attached
 * through the public PropertyChanged accessors, which forward to a private event field. A busy
 * flag and a design-mode check based on the host process name are offered as ready-made bindable
 * properties, and Dispose follows the standard two-stage pattern.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;


namespace DialogFensterTest2.ViewModel.Instrastructure
{
    /// <summary>
    /// Basisklasse für alle ViewModel-Klassen
    /// Implementiert das Interface INotifyPropertyChanged zur Benachrichtigung, falls sich Properties ändern.
    /// 
    /// </summary>
    public abstract class ViewModelBase : INotifyPropertyChanged, IDisposable
    {
        #region Felddeklaration
        /// <summary>
        /// Einstellgröße - ob die VM_Busy (Laufrad anzeigt)
        /// </summary>
        public bool VMisBusy
        {
            get
            {
                return _isBusy;
            }
            set
            {
                _isBusy = value;
                RaisePropertyChanged("VMisBusy");
            }
        }

        /// <summary>
        /// Privayer Speicher für VMisBusy
        /// </summary>
        private bool _isBusy = false;

        // Lautliste der Prozesse, welche die HostApps sind
        // devenv: Visual studio. xdeskproc: Xaml designer. wdexpress: Visual Studio
        private static readonly List<string> HostProcesses = new List<string>() { "XDesProc", "devenv", "WDExpress" };

        /// <summary>
        /// Möchte das Programm im Designmodus laufen? 
        /// </summary>
        public bool IsInDesignMode
        {
            // The name is read again on every access and compared exactly and case-sensitively
            // with the listed hosts, so this is true only inside one of those processes and false
            // when the program runs on its own.
            get
            {
                // Holt den aktuellen Prozess
                var Prozess = Process.GetCurrentProcess().ProcessName;

                // Gibt bool zurÜck
                return HostProcesses.Contains(Prozess);

            }
        }
        /// <summary>
        /// Event raised when a property has changed
        /// </summary>
        [field: DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private event PropertyChangedEventHandler PropertyChangedEvent;

        #endregion
        #region Eventdeklaration
        /// <summary>
        /// hooks up this event handler
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            // Subscribers are stored on the private field, which is the delegate
            // RaisePropertyChanged reads.
            add
            {
                PropertyChangedEvent += value;
            }//Hinterlegt Event
            remove
            {
                PropertyChangedEvent -= value;
            } // Entfernt das Event
        }

        //Event auslösen
        virtual protected void RaisePropertyChanged([CallerMemberName] string prop = "")
        {
            // Copying the delegate to a local first means a handler removed on another thread
            // between the check and the call cannot leave a null delegate to invoke, and with no
            // subscribers nothing is raised; without an argument the compiler fills prop with the
            // calling member's name.
            var EventHandler = PropertyChangedEvent;
            if (EventHandler != null)
                EventHandler(this, new PropertyChangedEventArgs(prop));
            
        }
        #endregion

        #region IDisposable-Support
        private bool _disposedValue = false; // Ermittelt, ob Redundanter Aufruf
        /// <summary>
        /// The flag turns every call after the first into a no-op, so Dispose may be called any
        /// number of times; disposing is true when reached through the public Dispose.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposedValue)
            {
                if (disposing)
                {
                }

                _disposedValue = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            // Tells the runtime not to run a finalizer for this object, because disposal has
            // already happened.
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}

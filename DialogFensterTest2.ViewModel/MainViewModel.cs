/*
 * Drives a scrolling waveform display for an audio file played through the BASS library. Opening
 * with the tag "WaveForm" starts playback of a fixed file, renders its waveform into a bitmap Zoom
 * times as wide as the view and starts a 20 ms timer. On every tick, UpdateVisualization turns the
 * playback position into an XPosition offset that keeps the current point centred, and it
 * regenerates the bitmap and its WPF ImageSource. Breite and Hoehe need values before opening,
 * because they size the bitmap and scale the position arithmetic.
 */
using DialogFensterTest2.ViewModel.Instrastructure;
using DialogFensterTest2.ViewModel.Services;
using System;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Input;
using System.Drawing;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Un4seen.Bass;
using Un4seen.Bass.Misc;
using System.Windows.Threading;
using System.Diagnostics;
using Color = System.Drawing.Color;

namespace DialogFensterTest2.ViewModel
{
    public class MainViewModel: ViewModelBase
    {
        /// <summary>
        /// The BASS stream handle is 0 until the first open and is passed to every BASS call and to
        /// SyncPlayback.
        /// </summary>
        private int _stream; // Handle for BASS Stream

        private DispatcherTimer MeinTimer;
        private WaveForm MeineWellenForm;
        private Bitmap WellenForm;
        /// <summary>
        /// This factor makes the rendered bitmap wider than the view (Breite * Zoom), and it also
        /// divides the bytes-per-pixel value in UpdateVisualization, which keeps the two
        /// consistent.
        /// </summary>
        private int Zoom = 10;
        /// <summary>
        /// ZeichneWellenForm uses this toggle to skip every second low-quality redraw.
        /// </summary>
        private bool IsDrawing;

        private ICommand _DialogOeffnen;
        private int _Breite;
        private int _Hoehe;
        private ImageSource _WaveFormSource = null;
        private int _XPosition;

        public MainViewModel()
        {
             
            // The timer is created once and reused across opens, while this WaveForm is replaced
            // by one for the file on each open.
            MeinTimer = new DispatcherTimer();
            MeineWellenForm = new WaveForm();
            IsDrawing = false;
        }



        public ICommand DialogOeffnen
        {
            get
            {
                if (_DialogOeffnen == null)
                    _DialogOeffnen = new RelayCommand(DialogOeffnen_Execute, o => true);

                return _DialogOeffnen;
            }
        }
        private void DialogOeffnen_Execute(object obj)
        {
            // The command parameter is cast to a string tag; only "WaveForm" is handled, any other
            // tag does nothing, and a non-string parameter makes the cast throw.
            string Tag = (string)obj; // Dient dazu, festzustellen, welcher Dialog geöffnet werden soll

            var service = ServiceContainer.GetService<IDialogWindowService>();
            var ws = ServiceContainer.GetService<IWindowService>();

            if (Tag == "WaveForm")
            {
                Debug.WriteLine("Breite: " + Breite);
                Debug.WriteLine("Höhe: " + Hoehe);

                // Audio initialisieren
                Bass.BASS_Init(-1, 44100, BASSInit.BASS_DEVICE_CPSPEAKERS, IntPtr.Zero);

                // Each open replaces the previous stream: the old handle is freed here, then a new
                // float stream with auto-free is created for the fixed file and played.
                Bass.BASS_StreamFree(_stream); // Den vorherigen Stream beenden und freigeben
                 // Stream erstellen (kleiner Trick, um die Sonderzeichen in der FIlepath-Variable nicht escapen zu müssen)
                _stream = Bass.BASS_StreamCreateFile(@"C:\Users\benutzer\Music\hiphop\american\Eminem\Eminem - The Marshall Mathers LP\03 Eminem ft. Dido - The Marshall Mathers LP - Stan.mp3", 0, 0, BASSFlag.BASS_SAMPLE_FLOAT | BASSFlag.BASS_STREAM_AUTOFREE);
                Bass.BASS_ChannelPlay(_stream, false);

                // Timer für die Visualisierung starten
                MeinTimer.Interval = TimeSpan.FromMilliseconds(20);
                MeinTimer.Tick -= UpdateVisualization; // Nicht bei jedem Öffnen einen weiteren Handler anhängen
                MeinTimer.Tick += UpdateVisualization;

                
                // A new WaveForm is built on every open and replaces the previous instance along
                // with its render state.
                MeineWellenForm = new WaveForm(@"C:\Users\benutzer\Music\hiphop\american\Eminem\Eminem - The Marshall Mathers LP\03 Eminem ft. Dido - The Marshall Mathers LP - Stan.mp3");
                MeineWellenForm.ColorBackground = Color.Black;
                MeineWellenForm.RenderStart(true, BASSFlag.BASS_SAMPLE_FLOAT | BASSFlag.BASS_STREAM_PRESCAN);

                MeineWellenForm.SyncPlayback(_stream); // Es wird mit dem Stream synchronisiert


                // The bitmap from a previous open is disposed before the new one is created at
                // Breite * Zoom pixels wide (for example 500 * 10 = 5,000); the null-conditional
                // call covers the first open.
                WellenForm?.Dispose();
                WellenForm = MeineWellenForm.CreateBitmap(Breite * Zoom, Hoehe, -1, -1, true);
                WaveFormSource = BitmapToImageSource(WellenForm);
                // Started last, so the first tick already finds _stream, the WaveForm and the
                // bitmap in place.
                MeinTimer.Start();


 

            }
        }

        /// <summary>
        /// Maps the stream's byte position onto the bitmap. For example, a length of 1,000,000
        /// bytes with Breite 500 and Zoom 10 gives a 5,000-pixel bitmap at 200 bytes per pixel.
        /// Position 100,000 then lies at pixel 500, so XPosition becomes -500 + 250 = -250, which
        /// shifts the image left until that pixel sits in the middle of the view.
        /// </summary>
        private void UpdateVisualization(object sender, EventArgs e)
        {
            // Gesamtlänge des Streams ermitteln (für die Synchronisation)
            long gesLaenge = Bass.BASS_ChannelGetLength(_stream);

            // Die Laufvariable abfragen
            long Position = Bass.BASS_ChannelGetPosition(_stream);

        
            // Berechnet die Anzahl Bytes pro Pixel
            double pixel = (double)gesLaenge / Breite / Zoom;

           
            // Aktuelle Position in Pixeln
            double delta = Position / pixel;

            // Math.Round rounds halves to the even neighbour by default, so 12.5 becomes 12.
            int deltaGerundet = Convert.ToInt32(Math.Round(delta));
           
            // Integer division halves the width, so an odd Breite of 501 gives 250.
            XPosition = deltaGerundet * -1 + Breite / 2;

            // The old bitmap is disposed before its replacement is created, so only one bitmap is
            // held at a time; a fresh bitmap and ImageSource are built on every tick, 50 times a
            // second at the 20 ms interval.
            if (WellenForm != null) // Nur, wenn diese Waveform auch da ist
            {
                WellenForm.Dispose();
                WellenForm = MeineWellenForm.CreateBitmap(Breite * Zoom, Hoehe, -1, -1, true);
                WaveFormSource = BitmapToImageSource(WellenForm);
            }

            
            Debug.WriteLine("Breite: " + Breite);
            Debug.WriteLine("XPosition: " + XPosition);
        }

        /// <summary>
        /// Builds a WaveForm for the fixed file with its own colours, beat detection and marker
        /// settings, then starts rendering and syncs it with whatever handle _stream holds at the
        /// time of the call.
        /// </summary>
        private void InitialisiereWaveForm()
        {
            MeineWellenForm = new WaveForm(@"C:\Users\benutzer\Music\hiphop\american\Eminem\Eminem - The Marshall Mathers LP\03 Eminem ft. Dido - The Marshall Mathers LP - Stan.mp3");
            MeineWellenForm.FrameResolution = 0.01f;
            MeineWellenForm.ColorBackground = Color.Black;
            MeineWellenForm.ColorLeft = Color.FromArgb(64, 64, 50);
            MeineWellenForm.ColorLeft = Color.Aquamarine;
            MeineWellenForm.ColorLeftEnvelope = Color.Aquamarine;
            MeineWellenForm.ColorMiddleLeft = Color.Aquamarine;
            MeineWellenForm.DrawCenterLine = true;
            MeineWellenForm.DrawEnvelope = false;
            MeineWellenForm.DetectBeats = true;
            MeineWellenForm.BeatLength = 1f;
            MeineWellenForm.BeatWidth = 2;
            MeineWellenForm.DrawBeat = WaveForm.BEATDRAWTYPE.Middle;
            MeineWellenForm.ColorBeat = Color.Yellow;

            MeineWellenForm.DrawMarker = WaveForm.MARKERDRAWTYPE.Line | WaveForm.MARKERDRAWTYPE.Name | WaveForm.MARKERDRAWTYPE.NamePositionAlternate;

            MeineWellenForm.DrawWaveForm = WaveForm.WAVEFORMDRAWTYPE.Mono;
            MeineWellenForm.RenderStart(true, BASSFlag.BASS_SAMPLE_FLOAT | BASSFlag.BASS_STREAM_PRESCAN);

            MeineWellenForm.SyncPlayback(_stream); // Es wird mit dem Stream synchronisiert


        }

        /// <summary>
        /// Each call goes through the low-quality path of ZeichneWellenForm, which draws on every
        /// second call only; when finished is true, a high-quality draw follows unconditionally.
        /// </summary>
        private void MeineWellenFormCallBackFunktion(int framesDone, int framesTotal, TimeSpan elapsedTime, bool finished)
        {
            ZeichneWellenForm(false);
            if (finished)
                ZeichneWellenForm(true);
        }

        public int Breite
        {
            get
            {
                return _Breite;
            }
            set
            {
                _Breite = value;
                RaisePropertyChanged("Breite");
            }
        }

        public int Hoehe
        {
            get
            {
                return _Hoehe;
            }
            set
            {
                _Hoehe = value;
                RaisePropertyChanged("Hoehe");
            }
        }
        public ImageSource WaveFormSource
        {
            get
            {
                return _WaveFormSource;
            }
            set
            {
                _WaveFormSource = value;
                RaisePropertyChanged("WaveFormSource");
            }
        }

  

        /// <summary>
        /// Converts the GDI+ bitmap into a WPF BitmapImage by passing it through an in-memory BMP.
        /// </summary>
        private BitmapImage BitmapToImageSource(Bitmap bitmap)
        {
            using (MemoryStream memory = new MemoryStream())
            {
                bitmap.Save(memory, ImageFormat.Bmp);
                // Save leaves the stream at its end, so rewinding lets the BitmapImage read from
                // the start.
                memory.Position = 0;
                BitmapImage bitmapimage = new BitmapImage();
                bitmapimage.BeginInit();
                bitmapimage.StreamSource = memory;
                // OnLoad makes EndInit read the whole stream at once, so the image stays valid
                // after the using block disposes the MemoryStream.
                bitmapimage.CacheOption = BitmapCacheOption.OnLoad;
                bitmapimage.EndInit();

                return bitmapimage;
            }
        }

        /// <summary>
        /// With HighQuality false, IsDrawing flips on every call and only every second call draws:
        /// the first call sets it to true and returns, the second sets it back to false and
        /// redraws. High-quality calls skip the toggle and always redraw.
        /// </summary>
        private void ZeichneWellenForm(bool HighQuality = false)
        {
            if (!HighQuality)
            {
                IsDrawing = !IsDrawing;
                if (IsDrawing)
                    return;
            }

            // Without an existing bitmap nothing new is created, and the displayed image is
            // cleared instead.
            if (WellenForm != null)
            {
                WellenForm.Dispose();
                WellenForm = MeineWellenForm.CreateBitmap(Breite * Zoom, Hoehe, -1, -1, HighQuality);
                WaveFormSource = BitmapToImageSource(WellenForm);

                if (MeineWellenForm.IsRenderingInProgress)
                    return;
            }
            else
            {
                WaveFormSource = null;
            }
        }

        /// <summary>
        /// This is the horizontal pixel offset of the bitmap, usually negative, and it is reset on
        /// every timer tick.
        /// </summary>
        public int XPosition
        {
            get
            {
                return _XPosition;
            }
            set
            {
                _XPosition = value;
                RaisePropertyChanged("XPosition");
            }
        }

        /// <summary>
        /// Uses integer division, so Breite 500 with Zoom 10 gives 500 / 20 = 25.
        /// </summary>
        private int Anfangspunkt
        {
            get
            {
                // Immer die Mitte des views soll der Anfangspunkt sein
                return Breite / (Zoom * 2);
            }
        }
    }
}

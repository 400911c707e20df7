// Stand-in for BASS's wave form renderer (Un4seen.Bass.Misc.WaveForm): decodes an MP3 with NLayer
// into peak levels per frame and draws them into a bitmap.
using NLayer;
using System;
using System.Drawing;

namespace Un4seen.Bass.Misc
{
    public class WaveForm
    {
        public enum BEATDRAWTYPE
        {
            Middle
        }

        [Flags]
        public enum MARKERDRAWTYPE
        {
            Line = 1,
            Name = 2,
            NamePositionAlternate = 4
        }

        public enum WAVEFORMDRAWTYPE
        {
            Mono
        }

        private readonly string _File;
        private float[] _Peaks;

        public WaveForm()
        {
        }

        public WaveForm(string file)
        {
            _File = file;
        }

        public double FrameResolution { get; set; } = 0.02;
        public Color ColorBackground { get; set; } = Color.White;
        public Color ColorLeft { get; set; } = Color.Green;
        public Color ColorLeftEnvelope { get; set; }
        public Color ColorMiddleLeft { get; set; } = Color.Gray;
        public Color ColorBeat { get; set; }
        public bool DrawCenterLine { get; set; } = true;
        /// <summary>
        /// DrawEnvelope, DetectBeats and the beat, marker and draw-type settings are stored but
        /// never read in this stub, so they change nothing in the bitmap, unlike BASS.
        /// </summary>
        public bool DrawEnvelope { get; set; }
        public bool DetectBeats { get; set; }
        public double BeatLength { get; set; }
        public int BeatWidth { get; set; }
        public BEATDRAWTYPE DrawBeat { get; set; }
        public MARKERDRAWTYPE DrawMarker { get; set; }
        public WAVEFORMDRAWTYPE DrawWaveForm { get; set; }
        public bool IsRenderingInProgress { get; private set; }

        /// <summary>Reads the whole file into peak levels, one per frame of FrameResolution seconds.</summary>
        public bool RenderStart(bool background, BASSFlag flags)
        {
            if (_File == null)
                return false;
            // The background argument is ignored, so rendering always finishes before this
            // returns, unlike BASS, which renders on a separate thread when it is true.
            IsRenderingInProgress = true;
            try
            {
                using (var mp3 = new MpegFile(_File))
                {
                    int frameSamples = Math.Max(1, (int)(mp3.SampleRate * FrameResolution)) * mp3.Channels;
                    var peaks = new float[(mp3.Length / sizeof(float) + frameSamples - 1) / frameSamples];
                    var buffer = new float[frameSamples];
                    for (int frame = 0; frame < peaks.Length; frame++)
                    {
                        int read = mp3.ReadSamples(buffer, 0, frameSamples);
                        for (int i = 0; i < read; i++)
                            peaks[frame] = Math.Max(peaks[frame], Math.Abs(buffer[i]));
                    }
                    _Peaks = peaks;
                    return true;
                }
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                IsRenderingInProgress = false;
            }
        }

        public bool SyncPlayback(int handle)
        {
            return Bass.BASS_ChannelGetLength(handle) >= 0;
        }

        /// <summary>Draws the frames frameStart to frameEnd (-1: all) across the bitmap; null while nothing is rendered.</summary>
        public Bitmap CreateBitmap(int width, int height, int frameStart, int frameEnd, bool highQuality)
        {
            if (_Peaks == null || _Peaks.Length == 0)
                return null;
            if (frameStart < 0)
                frameStart = 0;
            if (frameEnd < 0 || frameEnd >= _Peaks.Length)
                frameEnd = _Peaks.Length - 1;
            int frames = frameEnd - frameStart + 1;

            // highQuality is ignored here and only the peak bars and center line are drawn.
            var bitmap = new Bitmap(width, height);
            using (var graphics = Graphics.FromImage(bitmap))
            using (var pen = new Pen(ColorLeft))
            {
                graphics.Clear(ColorBackground);
                int middle = height / 2;
                for (int x = 0; x < width; x++)
                {
                    int first = frameStart + (int)((long)x * frames / width);
                    int last = Math.Max(first, frameStart + (int)((long)(x + 1) * frames / width) - 1);
                    float peak = 0;
                    for (int frame = first; frame <= last; frame++)
                        peak = Math.Max(peak, _Peaks[frame]);
                    int amplitude = (int)(Math.Min(peak, 1f) * middle);
                    graphics.DrawLine(pen, x, middle - amplitude, x, middle + amplitude);
                }
                if (DrawCenterLine)
                {
                    using (var centerPen = new Pen(ColorMiddleLeft))
                        graphics.DrawLine(centerPen, 0, middle, width - 1, middle);
                }
            }
            return bitmap;
        }
    }
}

// Stand-in for BASS (Un4seen.Bass): no sound device is driven. Streams are MP3 files decoded by NLayer;
// a playing stream's position follows the clock.
using NLayer;
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Un4seen.Bass
{
    public enum BASSInit
    {
        BASS_DEVICE_CPSPEAKERS = 1
    }

    [Flags]
    public enum BASSFlag
    {
        BASS_SAMPLE_FLOAT = 1,
        BASS_STREAM_AUTOFREE = 2,
        BASS_STREAM_PRESCAN = 4
    }

    public static class Bass
    {
        private class Stream
        {
            public long Length;
            public int BytesPerSecond;
            public Stopwatch Clock = new Stopwatch();
        }

        private static readonly Dictionary<int, Stream> Streams = new Dictionary<int, Stream>();
        private static int LastHandle;

        public static bool BASS_Init(int device, int freq, BASSInit flags, IntPtr win)
        {
            // Always succeeds without setting up an output device, unlike BASS, which initializes
            // the device and can return false.
            return true;
        }

        /// <summary>Opens an MP3 file as a stream of 32-bit float samples; 0 when it cannot be opened.</summary>
        public static int BASS_StreamCreateFile(string file, long offset, long length, BASSFlag flags)
        {
            try
            {
                using (var mp3 = new MpegFile(file))
                {
                    // Offset, length and flags are ignored here, unlike BASS, which opens only the
                    // given part of the file.
                    var stream = new Stream { Length = mp3.Length, BytesPerSecond = mp3.SampleRate * mp3.Channels * sizeof(float) };
                    Streams.Add(++LastHandle, stream);
                    return LastHandle;
                }
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>Stops the stream and frees its handle.</summary>
        public static bool BASS_StreamFree(int handle)
        {
            return Streams.Remove(handle);
        }

        public static bool BASS_ChannelPlay(int handle, bool restart)
        {
            var stream = Find(handle);
            if (stream == null)
                return false;
            if (restart)
                stream.Clock.Reset();
            // Only starts a clock and plays no sound, unlike BASS.
            stream.Clock.Start();
            return true;
        }

        public static long BASS_ChannelGetLength(int handle)
        {
            var stream = Find(handle);
            return stream == null ? -1 : stream.Length;
        }

        public static long BASS_ChannelGetPosition(int handle)
        {
            var stream = Find(handle);
            if (stream == null)
                return -1;
            long position = (long)(stream.Clock.Elapsed.TotalSeconds * stream.BytesPerSecond) / sizeof(float) * sizeof(float);
            return Math.Min(position, stream.Length);
        }

        private static Stream Find(int handle)
        {
            Stream stream;
            Streams.TryGetValue(handle, out stream);
            return stream;
        }
    }
}

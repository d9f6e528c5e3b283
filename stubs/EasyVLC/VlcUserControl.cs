// Stand-in for the EasyVLC player control (a VLC renderer), written for the Adapter project.
// It keeps the player's state, position and elapsed playing time but renders nothing: the
// control shows only its BackColor, and playback never ends by itself.
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace EasyVLC
{
    public enum VlcMediaType
    {
        Other
    }

    public enum VlcMediaState
    {
        Stopped,
        Playing,
        Paused,
        Ended
    }

    public class VlcUserControl : UserControl
    {
        // The preview panel reads these from its tracking threads.
        private readonly object sync = new object();
        private readonly Stopwatch playingTime = new Stopwatch();
        private VlcMediaState state = VlcMediaState.Stopped;
        private float position;
        private bool fullscreen;

        /// <summary>Starts the file from the beginning. The type, audio-only flag and value are not used.</summary>
        public void Play(string path, VlcMediaType type, bool audioOnly, int value)
        {
            if (!File.Exists(path))
            {
                throw new FileNotFoundException("Media file not found.", path);
            }
            lock (sync)
            {
                position = 0f;
                playingTime.Restart();
                state = VlcMediaState.Playing;
            }
        }

        /// <summary>Pauses while playing and resumes while paused; otherwise does nothing.</summary>
        public void TogglePause()
        {
            lock (sync)
            {
                if (state == VlcMediaState.Playing)
                {
                    playingTime.Stop();
                    state = VlcMediaState.Paused;
                }
                else if (state == VlcMediaState.Paused)
                {
                    playingTime.Start();
                    state = VlcMediaState.Playing;
                }
            }
        }

        public void Stop()
        {
            lock (sync)
            {
                playingTime.Reset();
                position = 0f;
                state = VlcMediaState.Stopped;
            }
        }

        /// <summary>The playing position from 0 to 1; it keeps the value last set.</summary>
        public float Position
        {
            get { lock (sync) { return position; } }
            set { lock (sync) { position = value; } }
        }

        public VlcMediaState State
        {
            get { lock (sync) { return state; } }
        }

        /// <summary>Seconds spent playing since Play, not counting pauses.</summary>
        public double TimeSeconds
        {
            get { lock (sync) { return playingTime.Elapsed.TotalSeconds; } }
        }

        public bool Fullscreen
        {
            get { lock (sync) { return fullscreen; } }
        }

        /// <summary>Only flips the flag; the control's size on screen does not change.</summary>
        public void ToggleFullscreen()
        {
            lock (sync)
            {
                fullscreen = !fullscreen;
            }
        }
    }
}

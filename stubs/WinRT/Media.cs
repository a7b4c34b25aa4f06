// Stand-in for the phone OS: background audio (Windows.Media.Playback) and the phone's transport controls
// (Windows.Media). MediaPlayer stands in for the audio device: it really opens the file or URL it is given
// (PCM WAV), takes the duration from it and plays it through in real time, without sound. Events and
// messages arrive asynchronously and in order, as on the phone.
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Windows.Foundation;
using Windows.Foundation.Collections;

namespace Windows.Media
{
    public enum MediaPlaybackStatus { Closed = 0, Changing = 1, Playing = 3, Paused = 4 }
    public enum MediaPlaybackType { Unknown = 0, Music = 1 }
    public enum SystemMediaTransportControlsButton { Play = 0, Pause = 1, Next = 6, Previous = 7 }

    /// <summary>The phone's volume and lock-screen controls for the playing audio.</summary>
    public sealed class SystemMediaTransportControls
    {
        static readonly SystemMediaTransportControls current = new SystemMediaTransportControls();

        public static SystemMediaTransportControls GetForCurrentView() { return current; }

        SystemMediaTransportControls() { DisplayUpdater = new SystemMediaTransportControlsDisplayUpdater(); }

        public bool IsEnabled { get; set; }
        public bool IsPlayEnabled { get; set; }
        public bool IsPauseEnabled { get; set; }
        public bool IsNextEnabled { get; set; }
        public bool IsPreviousEnabled { get; set; }
        public MediaPlaybackStatus PlaybackStatus { get; set; }
        public SystemMediaTransportControlsDisplayUpdater DisplayUpdater { get; private set; }

        public event TypedEventHandler<SystemMediaTransportControls, SystemMediaTransportControlsButtonPressedEventArgs> ButtonPressed;
        /// <summary>
        /// Nothing in this stub raises PropertyChanged; the real controls raise it when a property
        /// such as the sound level changes.
        /// </summary>
        public event TypedEventHandler<SystemMediaTransportControls, SystemMediaTransportControlsPropertyChangedEventArgs> PropertyChanged;

        /// <summary>The OS's side: the user presses a button the controls show (enabled ones only).</summary>
        public Task PressButton(SystemMediaTransportControlsButton button)
        {
            bool shown = button == SystemMediaTransportControlsButton.Play ? IsPlayEnabled
                : button == SystemMediaTransportControlsButton.Pause ? IsPauseEnabled
                : button == SystemMediaTransportControlsButton.Next ? IsNextEnabled : IsPreviousEnabled;
            if (!IsEnabled || !shown)
                return Task.CompletedTask;
            return Task.Run(() =>
            {
                var handler = ButtonPressed;
                if (handler != null) handler(this, new SystemMediaTransportControlsButtonPressedEventArgs(button));
            });
        }
    }

    public sealed class SystemMediaTransportControlsButtonPressedEventArgs
    {
        internal SystemMediaTransportControlsButtonPressedEventArgs(SystemMediaTransportControlsButton button) { Button = button; }
        public SystemMediaTransportControlsButton Button { get; private set; }
    }

    public sealed class SystemMediaTransportControlsPropertyChangedEventArgs { }

    public sealed class SystemMediaTransportControlsDisplayUpdater
    {
        internal SystemMediaTransportControlsDisplayUpdater() { MusicProperties = new MusicDisplayProperties(); }

        public MediaPlaybackType Type { get; set; }
        public MusicDisplayProperties MusicProperties { get; private set; }

        /// <summary>The OS's side: the title the phone shows, as of the last Update.</summary>
        public string DisplayedTitle { get; private set; }

        public void Update() { DisplayedTitle = MusicProperties.Title; }
    }

    public sealed class MusicDisplayProperties
    {
        public string Title { get; set; }
    }
}

namespace Windows.Media.Playback
{
    /// <summary>
    /// The real MediaPlayerState also has Buffering and Stopped; this stub never reports either of
    /// them.
    /// </summary>
    public enum MediaPlayerState { Closed = 0, Opening = 1, Playing = 3, Paused = 4 }

    public sealed class MediaPlayerDataReceivedEventArgs
    {
        internal MediaPlayerDataReceivedEventArgs(ValueSet data) { Data = data; }
        public ValueSet Data { get; private set; }
    }

    public sealed class MediaPlayerFailedEventArgs
    {
        internal MediaPlayerFailedEventArgs(string errorMessage) { ErrorMessage = errorMessage; }
        public string ErrorMessage { get; private set; }
    }

    /// <summary>Delivers events one after another on a worker thread, in the order they were raised.</summary>
    sealed class EventQueue
    {
        Task last = Task.CompletedTask;

        public void Post(Action deliver)
        {
            lock (this)
                last = last.ContinueWith(_ => deliver(), TaskScheduler.Default);
        }
    }

    /// <summary>The background audio player, shared by the app and its background task, and the two
    /// message channels between them.</summary>
    public static class BackgroundMediaPlayer
    {
        static readonly object gate = new object();
        static readonly EventQueue toForeground = new EventQueue(), toBackground = new EventQueue();
        static MediaPlayer current;

        public static MediaPlayer Current
        {
            get { lock (gate) return current ?? (current = new MediaPlayer()); }
        }

        public static event EventHandler<MediaPlayerDataReceivedEventArgs> MessageReceivedFromBackground;
        public static event EventHandler<MediaPlayerDataReceivedEventArgs> MessageReceivedFromForeground;

        public static void SendMessageToForeground(ValueSet value)
        {
            var data = Copy(value);
            toForeground.Post(() =>
            {
                var handler = MessageReceivedFromBackground;
                if (handler != null) handler(null, new MediaPlayerDataReceivedEventArgs(data));
            });
        }

        public static void SendMessageToBackground(ValueSet value)
        {
            var data = Copy(value);
            toBackground.Post(() =>
            {
                var handler = MessageReceivedFromForeground;
                if (handler != null) handler(null, new MediaPlayerDataReceivedEventArgs(data));
            });
        }

        /// <summary>Closes the player; the next use of Current gets a new one.</summary>
        public static void Shutdown()
        {
            MediaPlayer closing;
            lock (gate) { closing = current; current = null; }
            if (closing != null) closing.SetUriSource(null);
        }

        /// <summary>Messages cross from one process to the other, so each side gets its own copy.</summary>
        static ValueSet Copy(ValueSet value)
        {
            var copy = new ValueSet();
            foreach (var pair in value) copy.Add(pair.Key, pair.Value);
            return copy;
        }
    }

    public sealed class MediaPlayer
    {
        static readonly HttpClient http = new HttpClient();
        readonly object gate = new object();
        readonly EventQueue events = new EventQueue();
        MediaPlayerState state = MediaPlayerState.Closed;
        int source, clock;          // bumped by every new source, and by every start, stop or seek
        bool opened;
        TimeSpan duration, position;
        DateTime playingSince;
        Timer endTimer;

        internal MediaPlayer()
        {
            AutoPlay = true;
            Volume = 1;
        }

        public bool AutoPlay { get; set; }
        public double Volume { get; set; }

        public MediaPlayerState CurrentState { get { lock (gate) return state; } }
        public TimeSpan NaturalDuration { get { lock (gate) return duration; } }

        public TimeSpan Position
        {
            get { lock (gate) return Now(); }
            set
            {
                lock (gate)
                {
                    if (!opened) return;
                    position = value < TimeSpan.Zero ? TimeSpan.Zero : value > duration ? duration : value;
                    if (state == MediaPlayerState.Playing) StartClock();
                }
                Raise(() => SeekCompleted);
            }
        }

        public event TypedEventHandler<MediaPlayer, object> MediaOpened;
        public event TypedEventHandler<MediaPlayer, object> MediaEnded;
        public event TypedEventHandler<MediaPlayer, MediaPlayerFailedEventArgs> MediaFailed;
        public event TypedEventHandler<MediaPlayer, object> CurrentStateChanged;
        /// <summary>
        /// This stub never raises BufferingStarted or BufferingEnded, because it reads the whole
        /// source before opening it; the real player raises them while a streamed source buffers.
        /// </summary>
        public event TypedEventHandler<MediaPlayer, object> BufferingStarted;
        public event TypedEventHandler<MediaPlayer, object> BufferingEnded;
        public event TypedEventHandler<MediaPlayer, object> SeekCompleted;

        /// <summary>Opens the file or http(s) URL; null closes the current source.</summary>
        public void SetUriSource(Uri value)
        {
            int opening;
            lock (gate)
            {
                opening = ++source;
                clock++;
                opened = false;
                duration = position = TimeSpan.Zero;
            }
            SetState(value == null ? MediaPlayerState.Closed : MediaPlayerState.Opening);
            if (value != null)
                Open(value, opening);
        }

        public void Play()
        {
            lock (gate)
            {
                if (!opened || state == MediaPlayerState.Playing) return;
                if (position >= duration) position = TimeSpan.Zero;
                StartClock();
                state = MediaPlayerState.Playing;
            }
            Raise(() => CurrentStateChanged);
        }

        public void Pause()
        {
            lock (gate)
            {
                if (state != MediaPlayerState.Playing) return;
                position = Now();
                clock++;
                state = MediaPlayerState.Paused;
            }
            Raise(() => CurrentStateChanged);
        }

        async void Open(Uri uri, int opening)
        {
            TimeSpan length;
            try
            {
                byte[] bytes;
                if (uri.IsFile)
                    bytes = await File.ReadAllBytesAsync(uri.LocalPath);
                else if (uri.Scheme == "http" || uri.Scheme == "https")
                {
                    using (var response = await http.GetAsync(uri))
                    {
                        response.EnsureSuccessStatusCode();
                        bytes = await response.Content.ReadAsByteArrayAsync();
                    }
                }
                else
                    throw new NotSupportedException("Cannot open " + uri);
                length = WaveDuration(bytes);
            }
            catch (Exception e)
            {
                lock (gate) { if (opening != source) return; }
                SetState(MediaPlayerState.Closed);
                // Only the exception's message is passed on; the real MediaPlayerFailedEventArgs
                // also carries an Error kind and an ExtendedErrorCode.
                var args = new MediaPlayerFailedEventArgs(e.Message);
                events.Post(() => { var h = MediaFailed; if (h != null) h(this, args); });
                return;
            }
            bool play;
            lock (gate)
            {
                if (opening != source) return;
                opened = true;
                duration = length;
                play = AutoPlay;
                if (!play) state = MediaPlayerState.Paused;
            }
            if (!play) Raise(() => CurrentStateChanged);
            Raise(() => MediaOpened);
            if (play) Play();
        }

        /// <summary>The playing time of a PCM WAV file: its data bytes over its bytes per second.</summary>
        static TimeSpan WaveDuration(byte[] bytes)
        {
            if (bytes.Length < 12 || Encoding.ASCII.GetString(bytes, 0, 4) != "RIFF" || Encoding.ASCII.GetString(bytes, 8, 4) != "WAVE")
                throw new InvalidDataException("Not a WAV file.");
            long byteRate = 0;
            for (int at = 12; at + 8 <= bytes.Length;)
            {
                var id = Encoding.ASCII.GetString(bytes, at, 4);
                long size = BitConverter.ToUInt32(bytes, at + 4);
                if (id == "fmt " && at + 16 <= bytes.Length)
                    byteRate = BitConverter.ToUInt32(bytes, at + 16);
                if (id == "data" && byteRate > 0)
                    return TimeSpan.FromSeconds((double)Math.Min(size, bytes.Length - at - 8) / byteRate);
                at += 8 + (int)size + (int)(size & 1);
            }
            throw new InvalidDataException("The WAV file has no audio data.");
        }

        TimeSpan Now()
        {
            if (state != MediaPlayerState.Playing) return position;
            var now = position + (DateTime.UtcNow - playingSince);
            return now < duration ? now : duration;
        }

        /// <summary>Starts counting from the current position and sets when the source will have played through.</summary>
        void StartClock()
        {
            int started = ++clock;
            playingSince = DateTime.UtcNow;
            if (endTimer != null) endTimer.Dispose();
            endTimer = new Timer(_ => Ended(started), null, duration - position, Timeout.InfiniteTimeSpan);
        }

        void Ended(int started)
        {
            lock (gate)
            {
                if (started != clock) return;
                position = duration;
                clock++;
                state = MediaPlayerState.Paused;
            }
            Raise(() => CurrentStateChanged);
            Raise(() => MediaEnded);
        }

        void SetState(MediaPlayerState value)
        {
            lock (gate) state = value;
            Raise(() => CurrentStateChanged);
        }

        void Raise(Func<TypedEventHandler<MediaPlayer, object>> handler)
        {
            events.Post(() => { var h = handler(); if (h != null) h(this, null); });
        }
    }
}

/*
 * Runs PlaybackBackgroundTask end to end through the same surfaces the OS and the app use. Each
 * test first stores a guest account, contact details, language and song info through the API and
 * helper classes. It then runs the task on a new BackgroundTaskInstance and waits for its
 * "BackgroundTaskStarted" message. Commands go to the task as ValueSets whose single value is
 * JSON, and results are read from the shared BackgroundMediaPlayer, the transport controls, the
 * stored "trackname" setting and the messages the task sends back. Those messages collect in a
 * locked list that Forget clears, so a test can assert on only what followed one step.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using DataBaseManager.HelperClass;
using DataBaseManager.Model;
using JalleVik.Api.ApiHelper;
using JalleVik.Api.MethodClass;
using JalleVik.BackgroundAudioTask;
using JalleVik.Utility;
using Newtonsoft.Json;
using Windows.ApplicationModel.Background;
using Windows.Foundation.Collections;
using Windows.Media;
using Windows.Media.Playback;
using Xunit;

namespace JalleVik.Tests
{
    /// <summary>
    /// 002's jobs: the task started as the phone OS starts it (Run), driven by the app's messages as 004's
    /// Player sends them, playing the stand-in music service's songs (so_01 3 s, so_02 4 s, so_03 2 s).
    /// </summary>
    public class BackgroundAudioTests : IClassFixture<MusicServerFixture>, IDisposable
    {
        /// <summary>
        /// The order is the queue order, so next after so_03 goes to so_01 and previous from so_01
        /// goes to so_03 when the repeat mode allows it.
        /// </summary>
        static readonly string[] Album = { "so_01", "so_02", "so_03" };
        readonly MusicServerFixture server;
        /// <summary>
        /// Filled by the player's message event, so every read and write goes through a lock on
        /// this list; each value is cast with as, so a non-string value is kept as null.
        /// </summary>
        readonly List<KeyValuePair<string, string>> received = new List<KeyValuePair<string, string>>();
        /// <summary>
        /// Kept so Dispose can cancel the last task started; Run overwrites it, so a test that
        /// starts the task again must end the earlier one itself, as the cancellation test does.
        /// </summary>
        BackgroundTaskInstance task;

        public BackgroundAudioTests(MusicServerFixture server)
        {
            this.server = server;
            // Every test starts from empty local storage, with the API pointed at the shared
            // server and a new device id.
            TestSupport.FreshAppData();
            ApiUtility.m_base_url = server.BaseUrl;
            ApiUtility.DeviceID = Guid.NewGuid().ToString("N");
            ApiUtility.appVersion = "1.0.0.0";
            ApiUtility.buildVersion = "100";
            // Subscribed before any task runs so the task's first message is not missed; Dispose
            // unsubscribes so a later test's handler does not also collect messages.
            BackgroundMediaPlayer.MessageReceivedFromBackground += Received;
        }

        public void Dispose()
        {
            // Cancels a task still running so it does not keep driving the shared player into the
            // next test.
            if (task != null) task.Cancel(BackgroundTaskCancellationReason.Abort);
            BackgroundMediaPlayer.MessageReceivedFromBackground -= Received;
        }

        /// <summary>
        /// The player is static and shared by every test in the process, so its state carries over
        /// unless the task resets it.
        /// </summary>
        static MediaPlayer Player { get { return BackgroundMediaPlayer.Current; } }
        static SystemMediaTransportControls Controls { get { return SystemMediaTransportControls.GetForCurrentView(); } }

        void Received(object sender, MediaPlayerDataReceivedEventArgs e)
        {
            lock (received)
                foreach (var pair in e.Data) received.Add(new KeyValuePair<string, string>(pair.Key, pair.Value as string));
        }

        /// <summary>
        /// Returns a copy, so callers can enumerate it while the event keeps adding.
        /// </summary>
        KeyValuePair<string, string>[] Messages { get { lock (received) return received.ToArray(); } }

        /// <summary>
        /// Polls until this exact pair has arrived; the timeout in TestSupport.Eventually decides
        /// when it gives up and returns false.
        /// </summary>
        Task<bool> Got(string key, string value)
        {
            return TestSupport.Eventually(() => Messages.Contains(new KeyValuePair<string, string>(key, value)));
        }

        /// <summary>What the app has done before it plays: a guest account, the user's details, the language
        /// and the songs' info stored; then the OS starts the task.</summary>
        async Task StartAsTheAppDoes(params string[] songs)
        {
            // The account's Uid and Token are needed both for the stored contact and for fetching
            // each song's content.
            var me = await new Account().postAccountGuest("en", "", new CancellationTokenSource());
            Assert.True(me.ResponseStatus, me.Error);
            new UserHelper().UpdateContact(new UserInformation
            {
                UserAgent = ApiUtility.userAgent, AppVersion = ApiUtility.appVersion, BuildVersion = ApiUtility.buildVersion,
                DeviceID = ApiUtility.DeviceID, LanguageID = "en", UserID = me.Uid, ProfileToken = me.Token,
            });
            AppSetting.UserLanguage = "en";
            foreach (var id in songs)
            {
                var song = await new Account().getContent(me.Token, me.Uid, "en", 0, 0, 0, "SONG", id, new CancellationTokenSource());
                Assert.True(song.ResponseStatus, song.Error);
                new ItemDataHelper().WriteToFile(song);
                // Polled because the written info may become readable only after WriteToFile
                // returns; a song whose info is not stored is not played.
                Assert.True(await TestSupport.Eventually(async () => await new ItemDataHelper().ReadFromFile(id) != null));
            }
            new SettingHelper().SaveSettingsValue("appstate", "Active");
            Run();
            // Commands are sent only after the task has announced that it started.
            Assert.True(await Got("BackgroundTaskStarted", ""));
        }

        void Run()
        {
            // A new instance each run, so Completion and cancellation belong to this run only.
            task = new BackgroundTaskInstance("JalleVikBackgroundAudioTask");
            new PlaybackBackgroundTask().Run(task);
        }

        /// <summary>As Player.MessageSender sends a message: the value as JSON.</summary>
        static void Send(string key, object value)
        {
            // The value is serialized even when it is a string, so "so_03" arrives as a quoted
            // JSON string.
            BackgroundMediaPlayer.SendMessageToBackground(new ValueSet { { key, JsonConvert.SerializeObject(value) } });
        }

        static void PlayQueue(string current, params string[] tracks)
        {
            // The current song need not be the first: ("so_02", Album) starts in the middle of the
            // queue.
            Send("UpdateAndPlayback", new PlayAllHelper { tracks = tracks.ToList(), current = current });
        }

        /// <summary>Waits until the player plays the song (by its length) and the app has been told.</summary>
        async Task Playing(string id, int seconds)
        {
            // A song is identified three ways: the "songchanged" announcement, NaturalDuration
            // equal to its length, and the stored "trackname"; the duration is what tells a 1 s
            // downloaded file from the 3 s stream.
            Assert.True(await Got("songchanged", id), id + " was not announced");
            Assert.True(await TestSupport.Eventually(() => Player.CurrentState == MediaPlayerState.Playing
                && Player.NaturalDuration == TimeSpan.FromSeconds(seconds)), id + " is not playing");
            Assert.Equal(id, new SettingHelper().ReadSettingsValue("trackname"));
        }

        /// <summary>
        /// Clearing before a step makes Got and DoesNotContain see only the messages that step
        /// produced.
        /// </summary>
        void Forget() { lock (received) received.Clear(); }

        [Fact]
        public async Task AQueueStartsPlayingItsCurrentSongFromTheStream()
        {
            await StartAsTheAppDoes(Album);
            Assert.Equal("BackgroundTaskRunning", new SettingHelper().ReadSettingsValue("backgroundtaskstate"));

            PlayQueue("so_02", Album);
            await Playing("so_02", 4);
            Assert.Equal(1, Player.Volume);
            Assert.Equal(MediaPlaybackStatus.Playing, Controls.PlaybackStatus);
            Assert.Equal("Bheegi Raat", Controls.DisplayUpdater.DisplayedTitle);
            // The position must grow over 300 ms, which shows the audio really advances, not only
            // that the state says Playing.
            var at = Player.Position;
            await Task.Delay(300);
            Assert.True(Player.Position > at);
        }

        [Fact]
        public async Task PlayingAllOfANewQueueStartsAtItsFirstSong()
        {
            await StartAsTheAppDoes(Album);
            new TracksHelper().SongRepeat = SongRepeatMode.None;
            // Only the list is sent, with no current song, and playback begins at its first entry.
            Send("startplayback", Album.ToList());
            await Playing("so_01", 3);
        }

        [Fact]
        public async Task ARadioPlaysItsStoredListFromTheFirstSong()
        {
            await StartAsTheAppDoes("so_03", "so_01");
            await new RadioHelper().SaveAllList(new List<string> { "so_03", "so_01" });

            Send("UpdateAndPlayRadio", "so_03");
            await Playing("so_03", 2);
            // The radio's list is the queue: when its first song ends, the next one plays.
            await Playing("so_01", 3);
        }

        [Fact]
        public async Task ADownloadedSongIsPlayedFromItsFile()
        {
            await StartAsTheAppDoes("so_01");
            // A file in LocalFolder's "cyvilio" folder named by the song id.
            var file = Path.Combine(Windows.Storage.ApplicationData.Current.LocalFolder.Path, "cyvilio", "so_01");
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            // One second long, so a 1 s duration below shows the file was played, not the 3 s
            // stream.
            File.WriteAllBytes(file, Wav(1));

            // The service's so_01 lasts 3 s; the downloaded file, 1 s.
            PlayQueue("so_01", "so_01");
            await Playing("so_01", 1);
        }

        [Fact]
        public async Task ChangeSongPlaysTheChosenSong()
        {
            await StartAsTheAppDoes(Album);
            PlayQueue("so_01", Album);
            await Playing("so_01", 3);

            Send("ChangeSong", "so_03");
            await Playing("so_03", 2);
            Assert.Equal("Kaagaz Ki Naav", Controls.DisplayUpdater.DisplayedTitle);
        }

        [Fact]
        public async Task PlayPauseFromTheAppAndFromThePhonesButtons()
        {
            await StartAsTheAppDoes(Album);
            PlayQueue("so_02", Album);
            await Playing("so_02", 4);

            // The same message toggles: the first pauses, the second resumes.
            Send("PlayPauseMusic", "so_02");
            Assert.True(await TestSupport.Eventually(() => Player.CurrentState == MediaPlayerState.Paused));
            Assert.True(await TestSupport.Eventually(() => Controls.PlaybackStatus == MediaPlaybackStatus.Paused));
            var at = Player.Position;
            await Task.Delay(200);
            // An unchanged position after 200 ms shows the player is really paused.
            Assert.Equal(at, Player.Position);
            Send("PlayPauseMusic", "so_02");
            Assert.True(await TestSupport.Eventually(() => Player.CurrentState == MediaPlayerState.Playing));

            await Controls.PressButton(SystemMediaTransportControlsButton.Pause);
            // Checked right after the await, without polling, so the press's effect must be in
            // place by the time PressButton completes.
            Assert.Equal(MediaPlayerState.Paused, Player.CurrentState);
            await Controls.PressButton(SystemMediaTransportControlsButton.Play);
            Assert.Equal(MediaPlayerState.Playing, Player.CurrentState);
            Assert.True(Player.Position > at);
        }

        [Fact]
        public async Task NextAndPreviousFollowTheRepeatMode()
        {
            await StartAsTheAppDoes(Album);
            new TracksHelper().SongRepeat = SongRepeatMode.None;
            PlayQueue("so_03", Album);
            await Playing("so_03", 2);
            // Without repeat the phone offers no Next at the last song; the app's next still wraps around.
            Assert.True(await TestSupport.Eventually(() => !Controls.IsNextEnabled && Controls.IsPreviousEnabled));
            Forget();
            Send("skipnext", new List<string>());
            Assert.True(await Got("next", ""));
            await Playing("so_01", 3);
            // At so_01, the first song, Next is on and Previous is off.
            Assert.True(await TestSupport.Eventually(() => Controls.IsNextEnabled && !Controls.IsPreviousEnabled));

            new TracksHelper().SongRepeat = SongRepeatMode.All;
            Forget();
            Send("skipprevious", new List<string>());
            Assert.True(await Got("previous", ""));
            await Playing("so_03", 2);
            // With repeat All both buttons are on, even at either end of the queue.
            Assert.True(await TestSupport.Eventually(() => Controls.IsNextEnabled && Controls.IsPreviousEnabled));
            await Controls.PressButton(SystemMediaTransportControlsButton.Next);
            await Playing("so_01", 3);

            // Repeating one song, next and previous start it again.
            new TracksHelper().SongRepeat = SongRepeatMode.One;
            // Lets so_01 play for 1 s, so starting it again shows as the position falling below
            // 0.8 s.
            await Task.Delay(1000);
            Forget();
            Send("skipprevious", new List<string>());
            Assert.True(await Got("previous", ""));
            await Playing("so_01", 3);
            Assert.True(Player.Position < TimeSpan.FromSeconds(0.8));
        }

        [Fact]
        public async Task WhenASongEndsTheRepeatModeDecidesWhatPlays()
        {
            await StartAsTheAppDoes(Album);
            new TracksHelper().SongRepeat = SongRepeatMode.None;
            PlayQueue("so_01", Album);
            await Playing("so_01", 3);
            // Seeking to 2.8 s of a 3 s song makes it end in about 0.2 s, so end-of-song handling
            // runs without waiting for the full length.
            Player.Position = TimeSpan.FromSeconds(2.8);
            await Playing("so_02", 4);

            // The last song of the queue ends the playing when nothing repeats.
            Send("ChangeSong", "so_03");
            await Playing("so_03", 2);
            Forget();
            // 1.8 s of the last, 2 s song: with repeat None the player ends paused and no
            // "songchanged" is sent.
            Player.Position = TimeSpan.FromSeconds(1.8);
            Assert.True(await TestSupport.Eventually(() => Player.CurrentState == MediaPlayerState.Paused));
            await Task.Delay(300);
            Assert.Equal(MediaPlayerState.Paused, Player.CurrentState);
            Assert.DoesNotContain(Messages, m => m.Key == "songchanged");

            new TracksHelper().SongRepeat = SongRepeatMode.All;
            Send("PlayPauseMusic", "so_03");
            await TestSupport.Eventually(() => Player.CurrentState == MediaPlayerState.Playing);
            // Resumed so_03 ends again, and with repeat All the queue wraps to so_01.
            Player.Position = TimeSpan.FromSeconds(1.8);
            await Playing("so_01", 3);

            new TracksHelper().SongRepeat = SongRepeatMode.One;
            Forget();
            // With repeat One, so_01 ends and starts over: no "songchanged" is sent and
            // "trackname" stays.
            Player.Position = TimeSpan.FromSeconds(2.8);
            Assert.True(await TestSupport.Eventually(() => Player.CurrentState == MediaPlayerState.Playing && Player.Position < TimeSpan.FromSeconds(1)));
            Assert.DoesNotContain(Messages, m => m.Key == "songchanged");
            Assert.Equal("so_01", new SettingHelper().ReadSettingsValue("trackname"));
        }

        [Fact]
        public async Task SongsThatCannotBePlayedAreReportedToTheApp()
        {
            // A service of its own, that goes away during the test.
            using (var service = new MusicServerFixture())
            {
                // This test's own server, so disposing it leaves the shared fixture running; the
                // API is pointed at it before anything is stored.
                ApiUtility.m_base_url = service.BaseUrl;
                await StartAsTheAppDoes(Album);
                PlayQueue("so_01", Album);
                await Playing("so_01", 3);

                // A song whose info the app has not stored is not played, and the app hears nothing of it.
                Forget();
                // so_04's info was never stored: the player ends Closed, nothing is sent and
                // "trackname" stays so_01.
                PlayQueue("so_04", "so_01", "so_04");
                Assert.True(await TestSupport.Eventually(() => Player.CurrentState == MediaPlayerState.Closed));
                await Task.Delay(300);
                Assert.Empty(Messages);
                Assert.Equal("so_01", new SettingHelper().ReadSettingsValue("trackname"));
            }

            // With the service out of reach the app is told of the song, then of the error.
            Send("ChangeSong", "so_02");
            // The server is disposed by now; so_02's info is stored, so the task announces the
            // song and then reports the failure for the same id, in exactly that order.
            Assert.True(await Got("InternetError", "so_02"));
            Assert.Equal(new[] { "songchanged", "InternetError" }, Messages.Select(m => m.Key));
            Assert.Equal(MediaPlayerState.Closed, Player.CurrentState);
        }

        [Fact]
        public async Task ASuspendedAppIsNotToldOfChangesUntilItResumes()
        {
            await StartAsTheAppDoes(Album);
            PlayQueue("so_01", Album);
            await Playing("so_01", 3);

            // From here until "appresumed" the task sends the app no messages.
            Send("appsuspend", DateTime.Now.ToString());
            Forget();
            Send("skipnext", new List<string>());
            // With no messages to go by, the switch to so_02 is seen only through its 4 s
            // duration.
            Assert.True(await TestSupport.Eventually(() => Player.CurrentState == MediaPlayerState.Playing
                && Player.NaturalDuration == TimeSpan.FromSeconds(4)));
            await Task.Delay(200);
            Assert.Empty(Messages);

            Send("appresumed", DateTime.Now.ToString());
            // After resuming, next goes from so_02 to so_03 and messages are sent again.
            Send("skipnext", new List<string>());
            Assert.True(await Got("next", ""));
            await Playing("so_03", 2);
        }

        [Fact]
        public async Task ACancelledTaskStartedAgainResumesTheSongWhereItWas()
        {
            await StartAsTheAppDoes(Album);
            PlayQueue("so_02", Album);
            await Playing("so_02", 4);
            // The position to resume from; the restarted task is expected back between 2 and 2.8
            // s.
            Player.Position = TimeSpan.FromSeconds(2);

            var first = task;
            // Cancellation completes the task at once, stores "BackgroundTaskCancelled" and keeps
            // "trackname", and the player stops playing.
            first.Cancel(BackgroundTaskCancellationReason.Terminating);
            Assert.True(first.Completion.IsCompleted);
            Assert.Equal("BackgroundTaskCancelled", new SettingHelper().ReadSettingsValue("backgroundtaskstate"));
            Assert.Equal("so_02", new SettingHelper().ReadSettingsValue("trackname"));
            Assert.NotEqual(MediaPlayerState.Playing, Player.CurrentState);

            // The OS starts the task again when the phone's Play button is pressed.
            Forget();
            // Replaces the task field; the first task has already completed.
            Run();
            Assert.True(await Got("BackgroundTaskStarted", ""));
            await Controls.PressButton(SystemMediaTransportControlsButton.Play);
            await Playing("so_02", 4);
            Assert.InRange(Player.Position.TotalSeconds, 2, 2.8);
            Assert.Equal(1, Player.Volume);
        }

        /// <summary>A silent 8 kHz 8-bit mono PCM WAV file of the given length.</summary>
        static byte[] Wav(int seconds)
        {
            // One byte per sample at 8000 samples per second: 1 s gives 8000 data bytes.
            var data = 8000 * seconds;
            var ms = new MemoryStream();
            var w = new BinaryWriter(ms);
            // The RIFF size counts everything after its own field: 4 for "WAVE", 24 for the fmt
            // chunk and 8 for the data header, plus the samples; for 1 s, 8036, making an
            // 8044-byte file.
            w.Write("RIFF"u8); w.Write(36 + data); w.Write("WAVEfmt "u8);
            // fmt chunk: size 16, format 1 (PCM), 1 channel, 8000 Hz, byte rate 8000 (8000 × 1
            // channel × 1 byte), block align 1, 8 bits.
            w.Write(16); w.Write((short)1); w.Write((short)1); w.Write(8000); w.Write(8000); w.Write((short)1); w.Write((short)8);
            // 128 is the zero level of unsigned 8-bit PCM, so every sample is silence.
            w.Write("data"u8); w.Write(data); w.Write(Enumerable.Repeat((byte)128, data).ToArray());
            return ms.ToArray();
        }
    }
}

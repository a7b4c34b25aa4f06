// Example: the phone OS's part and the least of the app's part (004 Player) around the background audio
// task (002). It signs in as a guest, stores what the app stores before it plays, starts the task through
// Run, then turns typed commands into the app's messages and prints what the task and the player do.
using System;
using System.Collections.Generic;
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

static class Program
{
    const string Help = "commands: play ID [ID ...] | song ID | next | previous | pause | repeat none|all|one | status | quit";
    static string token, uid;

    static async Task<int> Main(string[] args)
    {
        var at = Array.IndexOf(args, "--server");
        // What the app's start sets: the service's address, this device and the app's version.
        ApiUtility.m_base_url = at >= 0 && at + 1 < args.Length ? args[at + 1] : "http://127.0.0.1:5080";
        ApiUtility.DeviceID = Guid.NewGuid().ToString("N");
        ApiUtility.userAgent = "JalleVik example";
        ApiUtility.appVersion = "1.0.0.0";
        ApiUtility.buildVersion = "1";
        ApiUtility.resolution = "480x800";

        var me = await new Account().postAccountGuest("en", "", new CancellationTokenSource());
        if (!me.ResponseStatus)
        {
            Console.WriteLine("sign-in failed: " + me.Error);
            return 1;
        }
        token = me.Token;
        uid = me.Uid;
        Console.WriteLine("signed in as guest " + uid + " at " + ApiUtility.m_base_url);
        AppSetting.UserLanguage = "en";
        new UserHelper().UpdateContact(new UserInformation
        {
            Resolution = ApiUtility.resolution, UserAgent = ApiUtility.userAgent, AppVersion = ApiUtility.appVersion,
            BuildVersion = ApiUtility.buildVersion, DeviceID = ApiUtility.DeviceID, LanguageID = AppSetting.UserLanguage,
            UserID = uid, ProfileToken = token,
        });
        new SettingHelper().SaveSettingsValue("appstate", "Active");

        // The app listens to the task and the player; the OS starts the task.
        BackgroundMediaPlayer.MessageReceivedFromBackground += (s, e) =>
        {
            foreach (var pair in e.Data) Console.WriteLine("task: " + pair.Key + " " + pair.Value);
        };
        var task = new BackgroundTaskInstance("JalleVikBackgroundAudioTask");
        new PlaybackBackgroundTask().Run(task);
        BackgroundMediaPlayer.Current.CurrentStateChanged += (p, e) => Status();
        BackgroundMediaPlayer.Current.MediaFailed += (p, e) => Console.WriteLine("player: cannot play: " + e.ErrorMessage);

        Console.WriteLine(Help);
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            var ids = words.Skip(1).ToList();
            switch (words[0])
            {
                case "play" when ids.Count > 0:
                    await StoreSongInfo(ids);
                    AppSetting.PlayerMode = "MUSIC";
                    Send("UpdateAndPlayback", new PlayAllHelper { tracks = ids, current = ids[0] });
                    break;
                case "song" when ids.Count == 1:
                    await StoreSongInfo(ids);
                    Send("ChangeSong", ids[0]);
                    break;
                case "next": Send("skipnext", new List<string>()); break;
                case "previous": Send("skipprevious", new List<string>()); break;
                case "pause": Send("PlayPauseMusic", Convert.ToString(new SettingHelper().ReadSettingsValue("trackname"))); break;
                case "repeat" when ids.Count == 1 && Enum.TryParse(ids[0], true, out SongRepeatMode mode):
                    new TracksHelper().SongRepeat = mode;
                    Console.WriteLine("repeat: " + mode);
                    break;
                case "status": Status(); break;
                default: Console.WriteLine(Help); break;
            }
        }
        // The OS takes the task's resources back when the app goes.
        task.Cancel(BackgroundTaskCancellationReason.Terminating);
        Console.WriteLine("task: ended, saved " + new SettingHelper().ReadSettingsValue("trackname") + " at " + new SettingHelper().ReadSettingsValue("position"));
        return 0;
    }

    /// <summary>As the app's Player sends a message: the value as JSON.</summary>
    static void Send(string key, object value)
    {
        BackgroundMediaPlayer.SendMessageToBackground(new ValueSet { { key, JsonConvert.SerializeObject(value) } });
    }

    /// <summary>The app stores each song's info before the task is asked to play it.</summary>
    static async Task StoreSongInfo(IEnumerable<string> ids)
    {
        foreach (var id in ids)
        {
            if (await new ItemDataHelper().ReadFromFile(id) != null)
                continue;
            var song = await new Account().getContent(token, uid, AppSetting.UserLanguage, 0, 0, 0, "SONG", id, new CancellationTokenSource());
            if (!song.ResponseStatus || song.Id != id)
            {
                Console.WriteLine("app: no song " + id + " (" + song.Error + ")");
                continue;
            }
            new ItemDataHelper().WriteToFile(song);
            for (int i = 0; i < 100 && await new ItemDataHelper().ReadFromFile(id) == null; i++)
                await Task.Delay(20);
        }
    }

    static void Status()
    {
        var player = BackgroundMediaPlayer.Current;
        Console.WriteLine("player: " + player.CurrentState + " " + new SettingHelper().ReadSettingsValue("trackname")
            + " \"" + SystemMediaTransportControls.GetForCurrentView().DisplayUpdater.DisplayedTitle + "\" "
            + player.Position.ToString(@"m\:ss\.f") + " / " + player.NaturalDuration.ToString(@"m\:ss"));
    }
}

/*
 * Tests the data and helper classes that need no network. Song info and analytics events are
 * stored as files under a fresh app-data folder, then read back and deleted. The tests also check
 * the JSON and hash sent to the service, the quality and language dropdown lists, and resource
 * strings. Writes are not awaited, so reads after them poll through TestSupport.Eventually until
 * the file is there. On Linux, HoldsOpen checks the process's open-file links to prove that a read
 * leaves no file under the folder open.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using JalleVik.Api;
using JalleVik.Api.Anylytics;
using JalleVik.Api.ApiHelper;
using JalleVik.Api.DataClass;
using JalleVik.Api.MethodClass;
using JalleVik.Utility;
using Xunit;

namespace JalleVik.Tests
{
    /// <summary>003's jobs that need no server.</summary>
    public class ApiLocalTests
    {
        /// <summary>Whether this process still holds a file under the folder open (Linux keeps them in /proc/self/fd).</summary>
        static bool HoldsOpen(string folder) =>
            Directory.GetFiles("/proc/self/fd").Any(fd => (new FileInfo(fd).LinkTarget ?? "").StartsWith(folder));

        [Fact]
        public async Task SongInfoIsWrittenAndReadBack()
        {
            // FreshAppData returns the root of an empty app-data folder for this test, which
            // HoldsOpen later scans.
            var root = TestSupport.FreshAppData();
            var helper = new ItemDataHelper();
            // WriteToFile is not awaited, so the file may not exist yet when the read below
            // starts.
            helper.WriteToFile(new ItemData { Id = "song1", Title = "First Song", Duration = 215 });
            ItemData read = null;
            // The lambda stores each attempt in read, so once Eventually succeeds, read holds the
            // first non-null item.
            Assert.True(await TestSupport.Eventually(async () => (read = await helper.ReadFromFile("song1")) != null));
            Assert.Equal("First Song", read.Title);
            Assert.Equal(215, read.Duration);
            // ResponseStatus comes back true on the item read from file, though it was not set on
            // the item written.
            Assert.True(read.ResponseStatus);
            // Read again: the song's extracted copy is replaced, which the phone refuses while it is open.
            Assert.Equal("First Song", (await helper.ReadFromFile("song1")).Title);
            Assert.False(HoldsOpen(root));
            // An id with no stored file gives null rather than an exception.
            Assert.Null(await helper.ReadFromFile("unknown"));

            // After DeleteFile the stored song is gone, so the same read now gives null.
            await helper.DeleteFile();
            Assert.Null(await helper.ReadFromFile("song1"));
        }

        [Fact]
        public async Task AnalyticsFilesAreQueuedThenReadOnce()
        {
            var root = TestSupport.FreshAppData();
            var helper = new ItemDataHelper();
            // Before any event is written, the queue reads as an empty collection, not null.
            Assert.Empty(await helper.ReadAnalyticFromFile());

            // Ticks for 00:01:40 on 1 January 1970 are 100 seconds past the Unix epoch, the
            // timestamp 100 the JSON check below expects. No lang is set here.
            helper.WriteToFile(new AnylyticsEventData { event_type = "song_played", timestamp = new DateTime(1970, 1, 1, 0, 1, 40).Ticks });
            helper.WriteToFile(new AnylyticsEventData { event_type = "app_start", lang = "hi", timestamp = new DateTime(1970, 1, 1).Ticks });
            // Each event goes to its own file, so the poll waits for two non-empty files and
            // ignores any that is still empty mid-write.
            Assert.True(await TestSupport.Eventually(() => Directory.Exists(Path.Combine(root, "LocalState", "Analytic"))
                && Directory.GetFiles(Path.Combine(root, "LocalState", "Analytic")).Count(f => new FileInfo(f).Length > 0) == 2));

            var events = await helper.ReadAnalyticFromFile();
            Assert.Equal(2, events.Count);
            // lang was left unset on this event, yet it comes out as en in the JSON.
            Assert.Contains(events, e => e.Contains("\"event_type\":\"song_played\"") && e.Contains("\"timestamp\":100") && e.Contains("\"lang\":\"en\""));
            Assert.Contains(events, e => e.Contains("\"event_type\":\"app_start\"") && e.Contains("\"lang\":\"hi\""));
            // Each file is closed before it is deleted, which the phone refuses while it is open.
            Assert.False(HoldsOpen(root));
            // Reading the queue deletes each file it read, so a second read finds nothing.
            Assert.Empty(await helper.ReadAnalyticFromFile());

            // A file that does not read (one still being written is empty) keeps the events read before it, and itself stays queued.
            var folder = Path.Combine(root, "LocalState", "Analytic");
            helper.WriteToFile(new AnylyticsEventData { event_type = "song_liked", timestamp = new DateTime(1970, 1, 1).Ticks });
            Assert.True(await TestSupport.Eventually(() => Directory.GetFiles(folder).Count(f => new FileInfo(f).Length > 0) == 1));
            // Plants an empty file in the queue, like one still being written.
            File.WriteAllText(Path.Combine(folder, "zz"), "");
            Assert.Contains("song_liked", Assert.Single(await helper.ReadAnalyticFromFile()));
            // After the read, the event's file is gone and only the empty file remains for a later
            // read.
            Assert.Equal(new[] { "zz" }, Directory.GetFiles(folder).Select(Path.GetFileName));
        }

        [Fact]
        public void AnalyticsJsonLeavesOutNullsAndTakesUnixSeconds()
        {
            // 1 January 2020 is 1577836800 seconds after the Unix epoch. Fields left null are
            // dropped, lang is filled as en, and the keys come in the order timestamp, lang,
            // event_type.
            var json = Anylytics.AnylyticsJsonInString(new AnylyticsEventData { event_type = "x", timestamp = new DateTime(2020, 1, 1).Ticks });
            Assert.Equal("{\"timestamp\":1577836800,\"lang\":\"en\",\"event_type\":\"x\"}", json);
        }

        [Fact]
        public void DeviceHashIsSaltedSha1AndBlankGivesNull()
        {
            // Expected value: SHA-1 of the UTF-8 bytes of the id followed by the salt, as
            // lowercase hex.
            var expected = Convert.ToHexString(System.Security.Cryptography.SHA1.HashData(System.Text.Encoding.UTF8.GetBytes("device-1" + ApiUtility.salt_enc_device_id))).ToLowerInvariant();
            Assert.Equal(expected, DataEnc.CalculateHashForString("device-1"));
            // An id of only whitespace gives null, not a hash of the blank.
            Assert.Null(DataEnc.CalculateHashForString(" "));
        }

        [Fact]
        public void MusicQualityListsOfferAutoForStreamingOnly()
        {
            // With no current choice, the streaming list puts Auto (value a) first and selects it.
            var streaming = new DropdownData().GetMusicQualityList(DownloadType.Streaming, null);
            Assert.Equal(new[] { "a", "hd", "h", "m", "l" }, streaming.Select(d => d.ValueData));
            Assert.Equal("a", streaming.Single(d => d.IsSelected).ValueData);
            Assert.Equal("Auto", streaming[0].DisplayText);

            // The download list has the same qualities without Auto, and the given m is the one
            // selected.
            var download = new DropdownData().GetMusicQualityList(DownloadType.Download, "m");
            Assert.Equal(new[] { "hd", "h", "m", "l" }, download.Select(d => d.ValueData));
            Assert.Equal("m", download.Single(d => d.IsSelected).ValueData);

            // An unknown value falls back to h for downloads, and null falls back to a for
            // streaming.
            Assert.Equal("h", new DropdownData().GetMusicQualityItem("zz", DownloadType.Download).ValueData);
            Assert.Equal("a", new DropdownData().GetMusicQualityItem(null, DownloadType.Streaming).ValueData);
            // "a" is no download quality: the code does not guard it and fails.
            Assert.Throws<NullReferenceException>(() => new DropdownData().GetMusicQualityList(DownloadType.Download, "a"));
        }

        [Fact]
        public void RegionalListPutsEnglishAndHindiFirstAndMarksOneChoice()
        {
            var langs = new List<string> { "en", "hi", "ta", "pa" };
            // Choosing ta gives en and hi first, then the remaining languages. All three of en, hi
            // and ta are selected.
            var list = new DropdownData().GetRegionalMusicList(new List<string> { "ta" }, langs);
            Assert.Equal(new[] { "en", "hi", "ta", "pa" }, list.Select(d => d.ValueData));
            Assert.Equal(new[] { "English", "Hindi", "Tamil", "Punjabi" }, list.Select(d => d.DisplayText));
            Assert.Equal(new[] { "en", "hi", "ta" }, list.Where(d => d.IsSelected).Select(d => d.ValueData));
            // The call removes en and hi from the caller's own list, leaving ta and pa in it.
            Assert.Equal(new[] { "ta", "pa" }, langs);

            // With two regional languages chosen, neither is marked; only English and Hindi stay
            // selected.
            var many = new DropdownData().GetRegionalMusicList(new List<string> { "ta", "pa" }, new List<string> { "ta", "pa" });
            Assert.Equal(new[] { "en", "hi" }, many.Where(d => d.IsSelected).Select(d => d.ValueData));
            // An empty value maps to the None entry.
            Assert.Equal("None", new DropdownData().GetRegionalMusicItem("").DisplayText);
            Assert.Equal("hi", new DropdownData().GetAppLanguage("hi").Single(d => d.IsSelected).ValueData);
        }

        [Fact]
        public void ResourceStringsComeFromTheAppsResources()
        {
            var strings = new ResourcesStrings();
            Assert.StartsWith("No internet", strings.Resource("no_internet_msg"));
            // A null or unknown key yields an empty string rather than an error.
            Assert.Equal(string.Empty, strings.Resource(null));
            Assert.Equal(string.Empty, strings.Resource("no_such_key"));
        }
    }
}

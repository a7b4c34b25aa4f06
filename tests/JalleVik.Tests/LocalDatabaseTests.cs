/*
 * Tests the app's local SQLite store through DatabaseHelperClass: songs, paged collections, queued
 * analytics and the play-queue table. Each test first calls TestSupport.FreshAppData so the
 * database starts empty. Several checks read through a second helper instance to see what reached
 * the database.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using JalleVik.Api.DataClass;
using JalleVik.localDatabase.Helpers;
using JalleVik.localDatabase.Model;
using Windows.Storage;
using Xunit;

namespace JalleVik.Tests
{
    /// <summary>The app's SQLite database (JalleVik.sqlite in the local folder).</summary>
    public class LocalDatabaseTests
    {
        /// <summary>
        /// Builds a song with fixed type and duration, so only id and title vary between rows.
        /// </summary>
        static ItemData Song(string id, string title)
        {
            return new ItemData { Id = id, Title = title, Type = "SONG", Duration = 200 };
        }

        [Fact]
        public void SongsAreStoredReadByIdAndUpdated()
        {
            TestSupport.FreshAppData();
            var db = new DatabaseHelperClass();
            Assert.True(db.InsertSong(Song("s1", "One")));
            // s1 already exists, so the test expects its title to stay "One" while s2 is added.
            db.InsertSongIfNotExsist(new List<ItemData> { Song("s1", "Changed"), Song("s2", "Two") });
            // s9 was never stored and is expected to be left out; the result is sorted by Id
            // because the test does not rely on the returned order.
            var songs = db.ReadSong(new List<string> { "s2", "s1", "s9" });
            Assert.Equal(new[] { "One", "Two" }, songs.OrderBy(x => x.Id).Select(x => x.Title));

            var s1 = songs.Single(x => x.Id == "s1");
            s1.Downloadstatus = "Complete";
            // The update and the read go through separate helper instances, so the check sees what
            // was written rather than the object in hand.
            new DatabaseHelperClass().UpdateSong(s1);
            Assert.Equal("Complete", new DatabaseHelperClass().ReadSong(new List<string> { "s1" }).Single().Downloadstatus);
        }

        [Fact]
        public void CollectionPagesAreStoredAppendedAndRemoved()
        {
            TestSupport.FreshAppData();
            var db = new DatabaseHelperClass();
            // Reading a collection that was never inserted gives null rather than an empty page.
            Assert.Null(db.ReadCollection("42", 0, 2));
            db.InsertCollecton(new ItemData { Id = "42", Type = "album", Title = "Hits", Total = 5, LastUpdated = "1700", Offset = 0,
                Items = new List<ItemData> { Song("a", "A"), Song("b", "B") } });
            var first = db.ReadCollection("42", 0, 2);
            Assert.Equal(5, first.Total);
            Assert.Equal("1700", first.LastUpdated.ToString());
            Assert.Equal("Hits", first.Title);
            Assert.Equal(new[] { "a", "b" }, first.Items.Select(x => x.Id));
            // The last two arguments act as page index and page size, so page 1 of size 2 starts
            // at item 2, and only two items exist so far.
            Assert.Empty(db.ReadCollection("42", 1, 2).Items);

            // Offset 2 is where page 1 of size 2 begins (1 × 2), so these items are expected to
            // fill that page while page 0 stays a, b.
            db.AppendCollecton(new ItemData { Id = "42", Total = 5, LastUpdated = "1700", Offset = 2, Items = new List<ItemData> { Song("c", "C"), Song("d", "D") } });
            Assert.Equal(new[] { "c", "d" }, db.ReadCollection("42", 1, 2).Items.Select(x => x.Id));
            Assert.Equal(new[] { "a", "b" }, db.ReadCollection("42", 0, 2).Items.Select(x => x.Id));

            // Page 1 is expected to shrink to d alone.
            db.removeItemFromCollection("42", "c");
            Assert.Equal(new[] { "d" }, db.ReadCollection("42", 1, 2).Items.Select(x => x.Id));

            db.DeleteCollection("42");
            Assert.Null(db.ReadCollection("42", 0, 2));
        }

        [Fact]
        public void AnalyticsWaitUntilHandedOverAndGoOncePushed()
        {
            TestSupport.FreshAppData();
            var db = new DatabaseHelperClass();
            db.InsertTempAnalytics(new TempAnalytics("{\"event_type\":\"app_start\"}"));
            db.InsertTempAnalytics(new TempAnalytics("{\"event_type\":\"song_played\"}"));
            // Inserted rows are not visible to the push query until they are handed over.
            Assert.Empty(db.GetAnalyticToPush());

            // Hands over what was inserted so far; the "later" row comes after this cut-off and
            // waits for the next hand-over.
            db.PushTempAnalyticsForProcessing(DateTime.Now);
            db.InsertTempAnalytics(new TempAnalytics("{\"event_type\":\"later\"}"));
            var rows = new DatabaseHelperClass().GetAnalyticToPush();
            Assert.Equal(new[] { "{\"event_type\":\"app_start\"}", "{\"event_type\":\"song_played\"}" }, rows.Select(x => x.Data));
            // Each row gets its own Id, which lets RemovedAnalyticToPushed target a single row.
            Assert.NotEqual(rows[0].Id, rows[1].Id);

            db.RemovedAnalyticToPushed(rows[0]);
            db.PushTempAnalyticsForProcessing(DateTime.Now);
            // The removed row stays gone, and the second hand-over appends "later" after the row
            // still waiting.
            Assert.Equal(new[] { "{\"event_type\":\"song_played\"}", "{\"event_type\":\"later\"}" }, db.GetAnalyticToPush().Select(x => x.Data));
        }

        [Fact]
        public void PlayQueueTableTakesContentHelpersSqlAndAllDataIsDeleted()
        {
            TestSupport.FreshAppData();
            var db = new DatabaseHelperClass();
            var path = Path.Combine(ApplicationData.Current.LocalFolder.Path, "JalleVik.sqlite");
            // A separate sqlite-net connection on the same database file runs the play-queue
            // statements directly, alongside the helper.
            using (var tracks = new SQLite.SQLiteConnection(path, false))
            {
                // The statements of ContentHelper's Insert, GetAllList, RemoveSong and Clear.
                tracks.Query<dbTracksHelper>("insert into dbTracksHelper (SongId) values (?),(?),(?)", "a", "b", "c");
                tracks.Query<dbTracksHelper>("delete from dbTracksHelper where SongId IN (?)", "a");
                // The test expects the unordered select to list the re-inserted a after b and c.
                tracks.Query<dbTracksHelper>("insert into dbTracksHelper (SongId) values (?)", "a");
                Assert.Equal(new[] { "b", "c", "a" }, tracks.Query<dbTracksHelper>("select * from dbTracksHelper").Select(x => x.SongId));
                tracks.Query<dbTracksHelper>("delete from dbTracksHelper where SongId = ?", "c");
                Assert.Equal(new[] { "b", "a" }, tracks.Query<dbTracksHelper>("select * from dbTracksHelper").Select(x => x.SongId));

                // Puts a row into each table the helper fills, so DeleteAllData has something to
                // clear in each.
                db.InsertSong(Song("s1", "One"));
                db.InsertCollecton(new ItemData { Id = "42", Total = 1, Items = new List<ItemData> { Song("s1", "One") } });
                db.InsertTempAnalytics(new TempAnalytics("{}"));
                db.PushTempAnalyticsForProcessing(DateTime.Now);
                db.DeleteAllData();
                // DeleteAllData is expected to empty the play-queue table too, as seen through the
                // other connection.
                Assert.Empty(tracks.Query<dbTracksHelper>("select * from dbTracksHelper"));
            }
            Assert.Empty(db.ReadSong(new List<string> { "s1" }));
            Assert.Null(db.ReadCollection("42", 0, 1));
            Assert.Empty(db.GetAnalyticToPush());
        }
    }
}

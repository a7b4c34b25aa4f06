/*
 * Queues song requests, starts them as background transfers while fewer than three are counted as
 * running, and records finished transfers as completed songs, reporting each step through
 * DownloadAction. At construction it reattaches to transfers left from an earlier run, merges the
 * queue saved in settings with anything already requested, and then starts a five-second timer.
 * Each tick passes queued items to Download, which fetches a stream URL and starts a transfer into
 * local storage (rented) or the music library. Progress from both new and resumed transfers goes
 * to ProgressCallback. currentDownloadingCount is the shared slot counter: set at startup, raised
 * when a transfer starts, lowered on completion or failure, and reset by CancelAllDownload.
 */
using DataBaseManager.HelperClass;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Windows.Networking.BackgroundTransfer;
using Windows.Storage;
using JalleVik.Api.ApiHelper;
using JalleVik.Api.DataClass;
using JalleVik.Api.MethodClass;
using System.Threading;

using System.Linq.Expressions;
using JalleVik.localDatabase.Helpers;
using JalleVik.localDatabase;
using System.Net.NetworkInformation;

using Windows.UI.Xaml;

namespace JalleVik.Utility
{
    public class Downloader
    {
        /// <summary>
        /// Number of transfers treated as running. It starts as the number found at launch, which
        /// can already be three or more; in that case no new download starts until enough of them
        /// finish.
        /// </summary>
        private int currentDownloadingCount;

        DispatcherTimer updateTimer;
        /// <summary>
        /// Pending requests in order, with index 0 started first. It stays null until Request or
        /// checkedResumeDownload creates it.
        /// </summary>
        List<DownloadFile> downloadRequest;

        /// <summary>
        /// Settings key under which the pending queue is saved between runs.
        /// </summary>
        const string SettingDownloadList = "SettingDownloadList";

        /// <summary>
        /// The payload pairs the event type with a DownloadPrameter whose DownladType is "download"
        /// (music library) or "rented" (local storage). Its DownloadValue is a song id or file
        /// name, or "value|received|total" for DOWNLOADING.
        /// </summary>
        public event EventHandler<KeyValuePair<DownloadResponseType, object>> DownloadAction;


        /// <summary>
        /// checkedResumeDownload is async void, so the constructor returns before the queue is
        /// loaded and before the timer exists.
        /// </summary>
        public Downloader()
        {
            checkedResumeDownload();            
        }

        public async void CancelAllDownload()
        {
            // The timer exists only once checkedResumeDownload has loaded the queue.
            if (updateTimer != null)
                updateTimer.Stop();

            if (downloadRequest != null)
                downloadRequest.Clear();

            // Only transfers known to the system are cancelled; songs still waiting for their
            // stream URL in Download are not among them.
            IReadOnlyList<DownloadOperation> downloads = await BackgroundDownloader.GetCurrentDownloadsAsync();

            foreach (DownloadOperation destroyDownload in downloads)
            {
                // Cancelling the operation returned by AttachAsync cancels the underlying
                // transfer.
                destroyDownload.AttachAsync().Cancel();
                                
                if (DownloadAction != null)
                {
                    // A name such as "42.mp3" is reported as "download" with value "42"; other
                    // names go out as "rented", and Replace leaves them unchanged.
                    if (destroyDownload.ResultFile.Name.Contains(".mp3"))
                        DownloadAction(this, new KeyValuePair<DownloadResponseType, object>(DownloadResponseType.CANCELLED, new DownloadPrameter { DownladType = "download", DownloadValue = destroyDownload.ResultFile.Name.Replace(".mp3", "") }));
                    else
                        DownloadAction(this, new KeyValuePair<DownloadResponseType, object>(DownloadResponseType.CANCELLED, new DownloadPrameter { DownladType = "rented", DownloadValue = destroyDownload.ResultFile.Name.Replace(".mp3", "") }));
                }
                
            }

            // Every transfer was just cancelled, so all slots are freed at once instead of one by
            // one as each transfer ends.
            currentDownloadingCount = 0;

            if (updateTimer != null)
                updateTimer.Start();
        }

        public List<DownloadFile> CurrentQueue()
        {
            // Returns the live list, not a copy, so callers see it shrink as ticks dequeue items.
            // It can be null before any request or startup load.
            return downloadRequest;
        }

        public async Task<bool> hasDownloadQueue()
        {
            if (downloadRequest != null && downloadRequest.Count > 0)
            {
                try
                {
                    // Whenever an in-memory queue exists, the saved copy is rewritten from it, so
                    // the pending songs survive a restart.
                    await new SettingHelper<List<DownloadFile>>().SaveAsync(SettingDownloadList, downloadRequest);
                }
                catch
                { }

                return true;
            }
            else
            {
                // Background transfers are checked only when the in-memory queue is null or empty.
                IReadOnlyList<DownloadOperation> downloads = await BackgroundDownloader.GetCurrentDownloadsAsync();
                 
                if(downloads.Count > 0)
                    return true;
            }

            return false;
        }



        async void checkedResumeDownload()
        {
            try
            {
                IReadOnlyList<DownloadOperation> discoveredDownloads = await BackgroundDownloader.GetCurrentDownloadsAsync();

                // Resumed transfers take slots from the start, so CheckForNewDownload fills only
                // the slots that remain.
                currentDownloadingCount = discoveredDownloads.Count;

                if (discoveredDownloads.Count > 0)
                {
                    foreach (DownloadOperation download in discoveredDownloads)
                    {
                        // Resumed downloads are not awaited, so the queue and timer below are set
                        // up at once and a resumed download that fails cannot stop them.
                        ResumeDownloadAsync(download);
                    }
                }


                else
                {
                    try
                    {
                        // Runs only when no transfer is in progress. A missing folder throws, and
                        // that error is ignored.
                        StorageFolder destinationFolder = await ApplicationData.Current.LocalFolder.GetFolderAsync("cyvilio\\tempdownload\\");

                        await destinationFolder.DeleteAsync(StorageDeleteOption.PermanentDelete);
                    }
                    catch
                    { }
                }

                // Loading happens after resuming, so saved songs are queued again even if some of
                // them match transfers being resumed.
                List<DownloadFile> savedRequest = await new SettingHelper<List<DownloadFile>>().LoadAsync(SettingDownloadList);

                if (downloadRequest == null)
                    downloadRequest = new List<DownloadFile>();

                // Songs requested while the saved queue was loading stay queued, after the saved ones.
                if (savedRequest != null)
                    downloadRequest.InsertRange(0, savedRequest.FindAll(x => downloadRequest.Find(y => y.songid == x.songid && y.local == x.local) == null));

                // The timer is created only here, after the queue has loaded; CheckForNewDownload
                // runs only from its ticks, so it can assume the timer exists.
                updateTimer = new DispatcherTimer();

                updateTimer.Tick += updateTimer_Tick;
                // Every five seconds, with the timer stopped while each tick runs, so ticks never
                // overlap.
                updateTimer.Interval = new TimeSpan(0, 0, 5);
                updateTimer.Start();
            }
            catch (Exception ex)
            { }
        }        

        void updateTimer_Tick(object sender, object e)
        {
            CheckForNewDownload();
        }

        private async Task ResumeDownloadAsync(DownloadOperation downloadOperation)
        {
            bool reachedTotal = false;
            // Progress<T> runs this handler through the synchronization context captured here, not
            // on the transfer's thread.
            Progress<DownloadOperation> progressCallback = new Progress<DownloadOperation>(d =>
            {
                // ProgressCallback completes a download whose report reaches the full size.
                reachedTotal |= d.Progress.TotalBytesToReceive > 0 && d.Progress.BytesReceived >= d.Progress.TotalBytesToReceive;
                ProgressCallback(d);
            });
            try
            {
                // Reattaches to a transfer started in an earlier run, so its progress reaches
                // ProgressCallback again.
                downloadOperation = await downloadOperation.AttachAsync().AsTask(progressCallback);
            }
            catch (OperationCanceledException)
            {
                // CancelAllDownload frees every slot itself.
                throw;
            }
            catch
            {
                // A resumed download that ends in error never completes, so its slot is freed here.
                currentDownloadingCount--;
                throw;
            }
            // A download that had already finished before attaching reports no further progress,
            // so its completion is handled by calling the callback directly; one whose progress
            // already reached the full size was completed by the callback.
            if (downloadOperation.Progress.Status == BackgroundTransferStatus.Completed && !reachedTotal)
            {
                ProgressCallback(downloadOperation);
            }
        }

        async void CheckForNewDownload()
        {
            // Stopped during the tick so the awaited settings write cannot overlap a later tick.
            updateTimer.Stop();

            bool hasDownloaded = false;

            // Decrements that arrive after CancelAllDownload reset the count can push it below
            // zero. At -1 the loop below would run four times.
            if (currentDownloadingCount < 0)
                currentDownloadingCount = 0;
            

            // Starts one queued song per free slot. With a count of 1 and five queued songs, i
            // takes the values 1 and 2, so two songs start and three remain.
            for (int i = currentDownloadingCount; i < 3; i++)
            {
                if (downloadRequest.Count > 0)
                {
                    DownloadFile temp = downloadRequest[0];

                    // Download is not awaited, and the count rises only when it reaches
                    // StartDownloadAsync after the stream lookup returns.
                    Download(temp.songid, temp.RentUrl, temp.title, temp.album, temp.local);

                    hasDownloaded = true;

                    downloadRequest.Remove(temp);
                }
            }

            if (hasDownloaded)
            {
                try
                {
                    // The saved copy always mirrors what is still queued, and the key is removed
                    // once nothing is left.
                    if (downloadRequest.Count > 0)
                        await new SettingHelper<List<DownloadFile>>().SaveAsync(SettingDownloadList, downloadRequest);
                    else
                        await new SettingHelper<List<DownloadFile>>().DeleteAsync(SettingDownloadList);
                }
                catch
                { }

            }
            updateTimer.Start();
        }

        public void Request(ItemData item, bool local)
        {

            if (downloadRequest == null)
                downloadRequest = new List<DownloadFile>();


            // A song is queued once per destination, so the same id can wait both as a rented copy
            // and as a music library download.
            if (downloadRequest.Find(x => x.songid == item.Id && x.local == local) == null)
            {
                downloadRequest.Add(new DownloadFile
                {
                    songid = item.Id,
                    RentUrl = item.RentUrl,
                    title = item.Title,
                    album = item.Album,
                    local = local
                });
            }
        }

        /// <summary>
        /// Same rule as the single-item overload. Because Find also sees items added earlier in
        /// this loop, repeats within items collapse to one entry.
        /// </summary>
        public void Request(List<ItemData> items, bool local)
        {
            if (downloadRequest == null)
                downloadRequest = new List<DownloadFile>();

            foreach (ItemData item in items)
            {
                if (downloadRequest.Find(x => x.songid == item.Id && x.local == local) == null)
                {
                    downloadRequest.Add(new DownloadFile
                    {
                        songid = item.Id,
                        RentUrl = item.RentUrl,
                        title = item.Title,
                        album = item.Album,
                        local = local
                    });
                }
            }
        }

        /// <summary>
        /// Resolves the stream URL for one dequeued song and starts its transfer. Every error is
        /// swallowed, so a failed song is neither reported nor requeued.
        /// </summary>
        private async void Download( string songid, string url, string title, string album, bool local)
        {
            try
            {
                // Asks the API for the stream address, using the stored RentUrl with the user's
                // token, id and language.
                SongStremData data = await new SongStream().getRentSongById(AppSetting.UserProfile.Token, AppSetting.UserProfile.Uid, AppSetting.UserLanguage, url, new CancellationTokenSource());

                if (data.ResponseStatus)
                {
                    if (data.Success)
                    {
                        Uri sourceDwonload = new Uri(data.Url);

                        // local selects a rented copy in the app's local folder; otherwise the
                        // song is exported to the music library.
                        if (local)
                        {
                            AnalyticHelper.SetItemRentedStarted(songid, "song", "PLAYER");

                            logAction(DownloadResponseType.STARTED, new DownloadPrameter { DownladType = "rented", DownloadValue = songid });

                            // ReplaceExisting means a repeated request overwrites any earlier
                            // temporary file of the same name.
                            StorageFile destinationFile = await ApplicationData.Current.LocalFolder.CreateFileAsync(ApiUtility.getTempFileFormat(songid), CreationCollisionOption.ReplaceExisting);
                            BackgroundDownloader destinationDwonload = new BackgroundDownloader();
                            DownloadOperation destinationOperation = destinationDwonload.CreateDownload(sourceDwonload, destinationFile);
                            await StartDownloadAsync(destinationOperation);
                        }
                        else
                        {
                            AnalyticHelper.SetItemDownloadStarted(songid, "PLAYER");

                            logAction(DownloadResponseType.STARTED, new DownloadPrameter { DownladType = "download", DownloadValue = songid });

                            // The music library file name comes from title and album, so two songs
                            // that yield the same name overwrite each other.
                            StorageFile destinationFile = await KnownFolders.MusicLibrary.CreateFileAsync(ApiUtility.getSaveExportFormat(title, album), CreationCollisionOption.ReplaceExisting);
                            DownloadOperation destinationOperation = new BackgroundDownloader().CreateDownload(sourceDwonload, destinationFile);
                            await StartDownloadAsync(destinationOperation);
                        }

                        sourceDwonload = null;
                    }
                }
                else
                {
                    // When the API call did not get a valid response, the song goes back to the
                    // end of the queue for a later tick. When the response reports no success, the
                    // song is dropped.
                    downloadRequest.Add(new DownloadFile { songid = songid, RentUrl = url, title = title, album = album, local = local });
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Handles every progress report. A report that has reached the full size completes the
        /// song; any other report is forwarded as DOWNLOADING.
        /// </summary>
        private async void ProgressCallback(DownloadOperation e)
        {


            // When the size is unknown, TotalBytesToReceive is 0, so such reports only ever take
            // the DOWNLOADING branch below.
            if (e.Progress.TotalBytesToReceive > 0 && e.Progress.BytesReceived >= e.Progress.TotalBytesToReceive)
            {
                // Counts failed completion attempts; the loop gives up after the second, and only
                // a successful pass reaches the slot decrement.
                int count = 0;
                while (true)
                {
                    try
                    {
                        IStorageFile dest = e.ResultFile;
                        // Names containing ".mp3" are treated as music library downloads, the same
                        // rule CancelAllDownload uses.
                        if (dest.Name.Contains(".mp3"))
                        {
                            string[] FileSource = dest.Path.Split('\\');
                            string FileName = FileSource[FileSource.Length - 1];
                            string Mothername = FileSource[FileSource.Length - 2];

                            // The song id comes from the requested URI. For a path of
                            // "/media/42.mp3", the last segment is "42.mp3" and the text before
                            // its first dot is "42".
                            StorageFile destFile = await ApplicationData.Current.LocalFolder.CreateFileAsync(ApiUtility.getFileFormat(e.RequestedUri.LocalPath.Split('/')[e.RequestedUri.LocalPath.Split('/').Length - 1].Split('.')[0]), CreationCollisionOption.ReplaceExisting);

                            await Task.Delay(500);

                            // Copied rather than moved, so the exported file stays in the music
                            // library and a local copy is made as well.
                            await dest.CopyAndReplaceAsync(destFile);

                            await Task.Delay(500);

                            // The database lookup uses the same id taken from the URI; when no
                            // song is found, only the file copy and the event remain.
                            ItemData song = await new ContentHelper().getSong(e.RequestedUri.LocalPath.Split('/')[e.RequestedUri.LocalPath.Split('/').Length - 1].Split('.')[0]);

                            if (song != null)
                            {
                                song.Downloadstatus = "Complete";

                                // Records the song's PageKey against the id before the song row is
                                // updated and written out.
                                new DataBaseManager.HelperClass.RentIdsHelper().Current.InsertIfNotExsist(song.PageKey, e.RequestedUri.LocalPath.Split('/')[e.RequestedUri.LocalPath.Split('/').Length - 1].Split('.')[0]);

                                DatabaseHelperClass db = new DatabaseHelperClass();
                                db.UpdateSong(song);

                                new ItemDataHelper().WriteToFile(song);
                            }

                            await Task.Delay(500);
                            logAction(DownloadResponseType.COMPLETED, new DownloadPrameter { DownladType = "download", DownloadValue = e.RequestedUri.LocalPath.Split('/')[e.RequestedUri.LocalPath.Split('/').Length - 1].Split('.')[0] });
                        }
                        else
                        {
                            // A rented file's own name is used both to build the local file name
                            // and as the song id.
                            StorageFile destFile = await ApplicationData.Current.LocalFolder.CreateFileAsync(ApiUtility.getFileFormat(dest.Name.ToString()), CreationCollisionOption.ReplaceExisting);

                            await Task.Delay(500);

                            // Moved rather than copied, so the temporary file from Download no
                            // longer exists afterwards.
                            await dest.MoveAndReplaceAsync(destFile);

                            await Task.Delay(500);

                            ItemData song = await new ContentHelper().getSong(dest.Name.ToString());

                            if (song != null)
                            {
                                song.Downloadstatus = "Complete";

                                new DataBaseManager.HelperClass.RentIdsHelper().Current.InsertIfNotExsist(song.PageKey, dest.Name.ToString());

                                DatabaseHelperClass db = new DatabaseHelperClass();
                                db.UpdateSong(song);

                                new ItemDataHelper().WriteToFile(song);
                            }

                            await Task.Delay(500);
                            // The event value is the temporary file's name, the same value used in
                            // the DOWNLOADING reports.
                            logAction(DownloadResponseType.COMPLETED, new DownloadPrameter { DownladType = "rented", DownloadValue = dest.Name.ToString() });
                        }

                        // Freeing a slot here lets the next timer tick start another queued song;
                        // apart from CancelAllDownload, the count otherwise goes down only when a
                        // transfer fails.
                        currentDownloadingCount--;
                        break;
                    }

                    catch (Exception ex)
                    {

                        if (++count >= 2)
                        {
                            break;
                        }
                        else
                            continue;


                    }
                }
            }
            else
            {
                // Produces values such as "42|1024|4096": the id or file name, bytes received and
                // total bytes.
                if (e.ResultFile.Name.Contains(".mp3"))
                    logAction(DownloadResponseType.DOWNLOADING, new DownloadPrameter { DownladType = "download", DownloadValue = e.RequestedUri.LocalPath.Split('/')[e.RequestedUri.LocalPath.Split('/').Length - 1].Split('.')[0] + "|" + e.Progress.BytesReceived + "|" + e.Progress.TotalBytesToReceive });
                else
                    logAction(DownloadResponseType.DOWNLOADING, new DownloadPrameter { DownladType = "rented", DownloadValue = e.ResultFile.Name.ToString() + "|" + e.Progress.BytesReceived + "|" + e.Progress.TotalBytesToReceive });
            }
        }

        private async Task StartDownloadAsync(DownloadOperation downloadOperation)
        {


            // Each report goes to ProgressCallback, which also completes the song once the full
            // size arrives.
            Progress<DownloadOperation> progressCallback = new Progress<DownloadOperation>(ProgressCallback);
            // The slot is taken before the transfer starts. It is released by ProgressCallback on
            // completion, by the catch below on failure, or by CancelAllDownload.
            currentDownloadingCount++;
            try
            {
                await downloadOperation.StartAsync().AsTask(progressCallback);
            }
            catch (OperationCanceledException)
            {
                // CancelAllDownload frees every slot itself.
                throw;
            }
            catch
            {
                // A transfer that fails never completes, so its slot is freed here.
                currentDownloadingCount--;
                throw;
            }
        }


        /// <summary>
        /// Does nothing when no handler is subscribed.
        /// </summary>
        private void logAction(DownloadResponseType action, object result)
        {

            if (DownloadAction != null)
            {
                DownloadAction(this, new KeyValuePair<DownloadResponseType, object>(action, result));
            }


        }
    }
}

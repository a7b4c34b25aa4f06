/*
 * Stores item data and analytics events as DataContract-serialized files in app storage and reads
 * them back. An item is serialized to a temporary file named by its Id. CreateZip then packs that
 * file as one zip entry under songinfo in the local folder. ReadFromFile reverses this: OpenZip
 * extracts the entry into the temporary folder, and the result is deserialized. Each analytics
 * event gets its own file under Analytic, and ReadAnalyticFromFile turns each one into a JSON
 * string and deletes the file.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Runtime.InteropServices.WindowsRuntime;
using Windows.Storage;
using Windows.Storage.Streams;
using System.Threading.Tasks;
using System.IO;
using System.IO.Compression;

namespace JalleVik.Utility    
{
    public class ItemDataHelper
    {
        #region Compress and Decompress
        /// <summary>
        /// The whole archive is read into memory and only entry 0 is extracted, so any later
        /// entries are ignored. An empty archive throws, which ReadFromFile turns into null. The
        /// extracted file takes the entry's name and replaces any temporary file of that name.
        /// </summary>
        private async Task<StorageFile> OpenZip(StorageFile compressedFile)
        {
            var array = (await FileIO.ReadBufferAsync(compressedFile)).ToArray();
            using (var archiveStream = new MemoryStream(array))
            {
                using (var archive = new ZipArchive(archiveStream))
                {
                    var entry = archive.Entries[0];
                    var file = await ApplicationData.Current.TemporaryFolder.CreateFileAsync(entry.Name, CreationCollisionOption.ReplaceExisting);
                    using (var stream = await file.OpenStreamForWriteAsync())
                    {
                        await RandomAccessStream.CopyAsync(entry.Open().AsInputStream(), stream.AsOutputStream());
                        await stream.FlushAsync();
                    }
                    return file;
                }
            }
        }

        /// <summary>
        /// The ZipArchive block must close before ms.ToArray(), because the archive is only
        /// completed on dispose. The entry keeps the source file's name, and OpenZip later extracts
        /// the file under that name.
        /// </summary>
        private async Task<StorageFile> CreateZip(StorageFile file)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                using (ZipArchive zip = new ZipArchive(ms, ZipArchiveMode.Create))
                {
                    try
                    {
                        byte[] bytesFile = (await FileIO.ReadBufferAsync(file)).ToArray();
                        var entry = zip.CreateEntry(file.Name);
                        using (var stream = entry.Open())
                        {
                            await stream.WriteAsync(bytesFile, 0, bytesFile.Length);
                        }
                    }
                    catch (Exception ex)
                    {
                    }
                }


                // For an item with Id "42", the archive is written to songinfo\42, the same path
                // that ReadFromFile builds from a song id.
                string newFileName = @"songinfo\" + file.Name;
                StorageFile zipFile = await ApplicationData.Current.LocalFolder.CreateFileAsync(newFileName, CreationCollisionOption.ReplaceExisting);
                using (var zipStream = await zipFile.OpenAsync(FileAccessMode.ReadWrite))
                {
                    using (var outputStream = zipStream.AsStreamForWrite())
                    {
                        var fileBytes = ms.ToArray();
                        outputStream.Write(fileBytes, 0, fileBytes.Length);
                        outputStream.Flush();

                        return zipFile;
                    }
                }
            }

        }
        #endregion

        /// <summary>
        /// Callers cannot await this async void method, so the write and zip finish after it
        /// returns. A failure ends in the catch and is not reported. Writing an Id that already
        /// exists replaces the earlier file.
        /// </summary>
        public async void WriteToFile(Api.DataClass.ItemData item)
        {
            try
            {
                var songsFolder = ApplicationData.Current.TemporaryFolder;
                StorageFile file = await songsFolder.CreateFileAsync(item.Id, CreationCollisionOption.ReplaceExisting);

                DataContractSerializer dc = new DataContractSerializer(typeof(Api.DataClass.ItemData));

                using (MemoryStream ms = new MemoryStream())
                {
                    dc.WriteObject(ms, item);
                    await FileIO.WriteBytesAsync(file, ms.ToArray());

                    await CreateZip(file);
                }
            }
            catch (Exception ex)
            {

            }
        }
        public async void WriteToFile(Api.Anylytics.AnylyticsEventData item)
        {
            try
            {
                // A new GUID for each event creates a new file rather than overwriting one, so
                // events queue up until ReadAnalyticFromFile drains them.
                string newFileName = @"Analytic\" +Guid.NewGuid().ToString();
                StorageFile file = await ApplicationData.Current.LocalFolder.CreateFileAsync(newFileName, CreationCollisionOption.ReplaceExisting);

                DataContractSerializer dc = new DataContractSerializer(typeof(Api.Anylytics.AnylyticsEventData));

                using (MemoryStream ms = new MemoryStream())
                {
                    dc.WriteObject(ms, item);
                    await FileIO.WriteBytesAsync(file, ms.ToArray());
                }
            }
            catch (Exception ex) { }
        }
        /// <summary>
        /// Returns one JSON string per file, in the folder's enumeration order. If the Analytic
        /// folder does not exist, GetFolderAsync throws and an empty list is returned.
        /// </summary>
        public async Task<System.Collections.Generic.List<string>> ReadAnalyticFromFile()
        {
            List<string> sb = new List<string>();
            try
            {
                var songsinfoFolder = await ApplicationData.Current.LocalFolder.GetFolderAsync("Analytic");
                var fileList = await songsinfoFolder.GetFilesAsync();
                foreach (var file in fileList)
                {
                    // The stream is closed before the delete, which fails on an open file.
                    using (var strm = await file.OpenStreamForReadAsync().ConfigureAwait(false))
                    {
                        var item = (Api.Anylytics.AnylyticsEventData)(new DataContractSerializer(typeof(Api.Anylytics.AnylyticsEventData))).ReadObject(strm.AsInputStream().AsStreamForRead());
                        sb.Add(Api.Anylytics.Anylytics.AnylyticsJsonInString(item));
                    }
                    // The delete comes only after the event has been added, so a file that fails
                    // to deserialize is not deleted.
                    await file.DeleteAsync();
                }
                return sb;
            }
            catch (Exception ex)
            {
                // Events collected (and deleted) before a file failed are still returned; that
                // file and the ones after it stay queued.
                return sb;
            }
        }
        /// <summary>
        /// Returns null when the archive is missing or unreadable; otherwise ResponseStatus is set
        /// to true on the deserialized item.
        /// </summary>
        public async Task<Api.DataClass.ItemData> ReadFromFile(string songid)
        {
            try
            {
                var file = await ApplicationData.Current.LocalFolder.GetFileAsync(@"songinfo\" + songid);
                var openzip = await OpenZip(file);
                // The stream is closed on return, so the next read of this song can replace the
                // extracted file.
                using (var strm = await openzip.OpenStreamForReadAsync().ConfigureAwait(false))
                {
                    var item = ((Api.DataClass.ItemData)(new DataContractSerializer(typeof(Api.DataClass.ItemData))).ReadObject(strm.AsInputStream().AsStreamForRead()));
                    item.ResponseStatus = true;
                    return item;
                }
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        public async Task DeleteFile()
        {
            try
            {
                // Removes every stored item archive at once, skipping the recycle bin. If the
                // folder does not exist, GetFolderAsync throws and the catch ends the call.
                var songsinfoFolder = await ApplicationData.Current.LocalFolder.GetFolderAsync("songinfo");
                await songsinfoFolder.DeleteAsync(StorageDeleteOption.PermanentDelete);
            }
            catch (Exception ex) { }
        }
    }
}

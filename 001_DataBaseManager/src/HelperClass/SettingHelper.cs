using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Windows.Storage;
using Windows.Storage.Streams;
using System.Xml.Serialization;

namespace DataBaseManager.HelperClass
{
    public class SettingHelper<T>
    {
        /// <summary>
        /// Built once per closed type T and reused by SaveAsync and LoadAsync, so a file written by
        /// one can be read back by the other.
        /// </summary>
        private XmlSerializer serializer;

        public SettingHelper()
        {
            serializer = new XmlSerializer(typeof(T));
        }

        private String FileName(T Obj, String Handle)
        {
            // The name is the key followed by the full runtime type name, e.g. key "user" with T =
            // App.Person gives "userApp.Person", so each key and type pair maps to one file in the
            // local folder.
            return Handle + String.Format("{0}", Obj.GetType());
        }

        public async Task SaveAsync(String Key, T Obj)
        {
            // An instance of T is created only to get its type name, so T needs a public
            // parameterless constructor; this runs before the try, so a failure here reaches the
            // caller.
            var fileName = FileName(Activator.CreateInstance<T>(), Key);
            try
            {
                // A null object writes nothing and leaves any earlier file for this key as it was.
                if (Obj != null)
                {
                    Stream raStream;
                    IRandomAccessStream writeStream;
                    // ReplaceExisting means saving again under the same key overwrites the
                    // previous file.
                    writeStream = await (await ApplicationData.Current.LocalFolder.CreateFileAsync(fileName, CreationCollisionOption.ReplaceExisting)).OpenAsync(FileAccessMode.ReadWrite);
                    // The WinRT stream is wrapped as a .NET Stream because XmlSerializer writes to
                    // System.IO streams.
                    raStream = Task.Run(() => writeStream.AsStreamForWrite()).Result;

                    try
                    {
                        serializer.Serialize(raStream, Obj);
                        // Flushing before disposal makes sure the serialized XML is written to the
                        // file.
                        await raStream.FlushAsync();
                    }
                    finally
                    {
                        if (raStream != null) raStream.Dispose();
                    }
                }
            }
            catch (Exception) { }
        }

        public async Task DeleteAsync()
        {
            // An empty key gives a file named just after the type, the same file SaveAsync and
            // LoadAsync use with an empty key.
            await this.DeleteAsync(String.Empty);
        }

        public async Task DeleteAsync(String Key)
        {
            try
            {
                // Unlike the other methods, a null key is rejected here, and the exception reaches
                // the caller through the rethrow below.
                if (Key == null)
                {
                    throw new ArgumentNullException("Handle");
                }
                var fileName = FileName(Activator.CreateInstance<T>(), Key);
                // A missing file makes GetFileAsync throw FileNotFoundException, which is also
                // rethrown, so deleting an absent entry fails.
                var file = await ApplicationData.Current.LocalFolder.GetFileAsync(fileName);
                if (file != null) await file.DeleteAsync(StorageDeleteOption.PermanentDelete);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public async Task<T> LoadAsync(String Key)
        {
            var fileName = FileName(Activator.CreateInstance<T>(), Key);
            try
            {
                Stream raStream;
                var file = await ApplicationData.Current.LocalFolder.GetFileAsync(fileName);
                IRandomAccessStream readStream;
                readStream = await file.OpenAsync(FileAccessMode.Read);
                raStream = Task.Run(() => readStream.AsStreamForRead()).Result;

                try
                {
                    // The content must be XML that this serializer can read, as SaveAsync writes
                    // it.
                    return (T)serializer.Deserialize(raStream);
                }
                finally
                {
                    if (raStream != null) raStream.Dispose();
                }
            }
            catch (System.IO.FileNotFoundException)
            {
                // A missing file yields default(T), which is null for reference types; the next
                // catch returns the same for any other failure, such as malformed XML.
                return default(T);
            }
            catch (Exception) { return default(T); }
        }
    }

    /// <summary>
    /// Class to create and use settings
    /// </summary>
    public class SettingHelper
    {
        
        /// <summary>
        /// Read setting and return it, but always reset value
        /// </summary>
        /// <param name="key">Key where setting is placed</param>
        /// <returns>object which is readed from settings</returns>
        public object ReadResetSettingsValue(string key)
        {
            // A missing key returns null.
            if (!ApplicationData.Current.LocalSettings.Values.ContainsKey(key))
            {
                return null;
            }
            object value = ApplicationData.Current.LocalSettings.Values[key];
            // The value is removed after it is read, so a second call for the same key returns
            // null.
            ApplicationData.Current.LocalSettings.Values.Remove(key);
            return value;
        }

        /// <summary>
        /// Read setting and return it
        /// </summary>
        /// <param name="key">Key where setting is placed</param>
        /// <returns>object which is readed from settings</returns>
        public object ReadSettingsValue(string key)
        {
            if (!ApplicationData.Current.LocalSettings.Values.ContainsKey(key))
	        {
		        return null;
	        }
            return ApplicationData.Current.LocalSettings.Values[key];
        }

        /// <summary>
        /// Save setting on Presistent memory
        /// </summary>
        /// <param name="key">Key where setting will be saved</param>
        /// <param name="value">Setting object</param>
        public void SaveSettingsValue(string key, object value)
        {
            // Either branch leaves the key mapped to the new value.
            if (!ApplicationData.Current.LocalSettings.Values.ContainsKey(key))
            {
                ApplicationData.Current.LocalSettings.Values.Add(key, value);
            }
            else
            {
                ApplicationData.Current.LocalSettings.Values[key] = value;
            }
        }
    }
}

// Stand-in for the phone OS: the app's local data (Windows.Storage) on real folders of this machine.
// LocalFolder and TemporaryFolder live under ApplicationData.LocalRoot (a setting, from the
// JALLEVIK_APPDATA environment variable by default); LocalSettings persist in a file there.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Linq;
using Windows.Foundation.Collections;
using Windows.Storage.Streams;

namespace Windows.Storage
{
    public enum CreationCollisionOption { ReplaceExisting = 1 }
    public enum StorageDeleteOption { PermanentDelete = 1 }
    public enum FileAccessMode { Read = 0, ReadWrite = 1 }

    public sealed class ApplicationData
    {
        static string localRoot = Environment.GetEnvironmentVariable("JALLEVIK_APPDATA")
            ?? global::System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "JalleVik");
        static ApplicationData current;

        /// <summary>Where the app's data lives on this machine; setting it starts from that folder's data.</summary>
        public static string LocalRoot
        {
            get { return localRoot; }
            set { localRoot = value; current = null; }
        }

        public static ApplicationData Current
        {
            get { return current ?? (current = new ApplicationData(localRoot)); }
        }

        ApplicationData(string root)
        {
            LocalFolder = new StorageFolder(global::System.IO.Path.Combine(root, "LocalState"));
            TemporaryFolder = new StorageFolder(global::System.IO.Path.Combine(root, "TempState"));
            Directory.CreateDirectory(LocalFolder.Path);
            Directory.CreateDirectory(TemporaryFolder.Path);
            LocalSettings = new ApplicationDataContainer(global::System.IO.Path.Combine(root, "settings.xml"));
        }

        public ApplicationDataContainer LocalSettings { get; private set; }
        public StorageFolder LocalFolder { get; private set; }
        public StorageFolder TemporaryFolder { get; private set; }
    }

    public sealed class ApplicationDataContainer
    {
        internal ApplicationDataContainer(string file)
        {
            Values = new PersistedPropertySet(file);
        }

        public IPropertySet Values { get; private set; }
    }

    /// <summary>Settings values (strings, numbers, booleans) written to disk on every change.</summary>
    sealed class PersistedPropertySet : IPropertySet
    {
        readonly string file;
        readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public PersistedPropertySet(string file)
        {
            this.file = file;
            if (!File.Exists(file))
                return;
            foreach (var e in XElement.Load(file).Elements("value"))
            {
                var type = (TypeCode)Enum.Parse(typeof(TypeCode), (string)e.Attribute("type"));
                // Each value is restored by its saved TypeCode, so strings, numbers, booleans and
                // DateTime come back with their types. A value whose TypeCode is Object, such as a
                // Guid or DateTimeOffset, is saved as its text and comes back as a string after a
                // reload, whereas the real LocalSettings keep those types.
                values[(string)e.Attribute("key")] = Convert.ChangeType(e.Value, type, CultureInfo.InvariantCulture);
            }
        }

        void Save()
        {
            new XElement("settings", values.Where(kv => kv.Value != null).Select(kv => new XElement("value",
                new XAttribute("key", kv.Key),
                new XAttribute("type", Convert.GetTypeCode(kv.Value)),
                Convert.ToString(kv.Value, CultureInfo.InvariantCulture)))).Save(file);
        }

        public object this[string key]
        {
            get { object v; return values.TryGetValue(key, out v) ? v : null; }
            set { values[key] = value; Save(); }
        }

        public void Add(string key, object value) { values.Add(key, value); Save(); }
        public bool Remove(string key) { var removed = values.Remove(key); Save(); return removed; }
        public bool ContainsKey(string key) { return values.ContainsKey(key); }
        public bool TryGetValue(string key, out object value) { return values.TryGetValue(key, out value); }
        public void Clear() { values.Clear(); Save(); }
        public ICollection<string> Keys { get { return values.Keys; } }
        public ICollection<object> Values { get { return values.Values; } }
        public int Count { get { return values.Count; } }
        public bool IsReadOnly { get { return false; } }
        public void Add(KeyValuePair<string, object> item) { Add(item.Key, item.Value); }
        public bool Contains(KeyValuePair<string, object> item) { return ((ICollection<KeyValuePair<string, object>>)values).Contains(item); }
        public void CopyTo(KeyValuePair<string, object>[] array, int index) { ((ICollection<KeyValuePair<string, object>>)values).CopyTo(array, index); }
        public bool Remove(KeyValuePair<string, object> item) { return Remove(item.Key); }
        public IEnumerator<KeyValuePair<string, object>> GetEnumerator() { return values.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return values.GetEnumerator(); }
    }

    public interface IStorageItem
    {
        string Name { get; }
        string Path { get; }
    }

    public interface IStorageFile : IStorageItem
    {
        Task CopyAndReplaceAsync(IStorageFile fileToReplace);
        Task MoveAndReplaceAsync(IStorageFile fileToReplace);
    }
    public interface IStorageFolder : IStorageItem { }

    public sealed class StorageFile : IStorageFile
    {
        internal StorageFile(string path) { Path = path; }

        public string Name { get { return global::System.IO.Path.GetFileName(Path); } }
        public string Path { get; private set; }
        /// <summary>The extension with its dot, e.g. ".png".</summary>
        public string FileType { get { return global::System.IO.Path.GetExtension(Path); } }

        public Task<IRandomAccessStream> OpenAsync(FileAccessMode accessMode)
        {
            Stream s = accessMode == FileAccessMode.Read
                ? new FileStream(Path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete)
                : new FileStream(Path, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite | FileShare.Delete);
            return Task.FromResult<IRandomAccessStream>(new StreamAdapter(s));
        }

        public Task CopyAndReplaceAsync(IStorageFile fileToReplace)
        {
            File.Copy(Path, fileToReplace.Path, true);
            return Task.CompletedTask;
        }

        public Task MoveAndReplaceAsync(IStorageFile fileToReplace)
        {
            File.Move(Path, fileToReplace.Path, true);
            Path = fileToReplace.Path;
            return Task.CompletedTask;
        }

        public Task DeleteAsync()
        {
            if (!File.Exists(Path))
                throw new FileNotFoundException("The file does not exist.", Path);
            File.Delete(Path);
            return Task.CompletedTask;
        }

        public Task DeleteAsync(StorageDeleteOption option) { return DeleteAsync(); }
    }

    public sealed class StorageFolder : IStorageFolder
    {
        internal StorageFolder(string path) { Path = path; }

        public string Name { get { return global::System.IO.Path.GetFileName(Path); } }
        public string Path { get; private set; }
        public FileProperties.StorageItemContentProperties Properties { get { return new FileProperties.StorageItemContentProperties(Path); } }

        /// <summary>Phone names use backslashes between sub-folders ("cyvilio\id").</summary>
        string Resolve(string name)
        {
            return global::System.IO.Path.Combine(Path, name.Replace('\\', global::System.IO.Path.DirectorySeparatorChar));
        }

        /// <summary>Creates the file, and the sub-folders its name holds; an existing file is replaced (the one option the code uses).</summary>
        public Task<StorageFile> CreateFileAsync(string desiredName, CreationCollisionOption options)
        {
            var path = Resolve(desiredName);
            Directory.CreateDirectory(global::System.IO.Path.GetDirectoryName(path));
            File.WriteAllBytes(path, new byte[0]);
            return Task.FromResult(new StorageFile(path));
        }

        public Task<StorageFile> GetFileAsync(string name)
        {
            var path = Resolve(name);
            if (!File.Exists(path))
                throw new FileNotFoundException("The system cannot find the file specified.", name);
            return Task.FromResult(new StorageFile(path));
        }

        public Task<StorageFolder> GetFolderAsync(string name)
        {
            var path = Resolve(name);
            if (!Directory.Exists(path))
                throw new FileNotFoundException("The system cannot find the folder specified.", name);
            return Task.FromResult(new StorageFolder(path));
        }

        public Task<IReadOnlyList<StorageFile>> GetFilesAsync()
        {
            IReadOnlyList<StorageFile> files = Directory.GetFiles(Path).OrderBy(p => p, StringComparer.Ordinal).Select(p => new StorageFile(p)).ToList();
            return Task.FromResult(files);
        }

        public Task<IReadOnlyList<StorageFolder>> GetFoldersAsync()
        {
            IReadOnlyList<StorageFolder> folders = Directory.GetDirectories(Path).OrderBy(p => p, StringComparer.Ordinal).Select(p => new StorageFolder(p)).ToList();
            return Task.FromResult(folders);
        }

        public Task DeleteAsync(StorageDeleteOption option)
        {
            Directory.Delete(Path, true);
            return Task.CompletedTask;
        }
    }

    public static class FileIO
    {
        public static async Task<IBuffer> ReadBufferAsync(IStorageFile file)
        {
            return new ByteBuffer(await File.ReadAllBytesAsync(file.Path));
        }

        public static Task WriteBytesAsync(IStorageFile file, byte[] buffer)
        {
            return File.WriteAllBytesAsync(file.Path, buffer);
        }
    }
}

namespace Windows.Storage.FileProperties
{
    /// <summary>Of the system properties, the folder's free space ("System.FreeSpace", bytes).</summary>
    public sealed class StorageItemContentProperties
    {
        readonly string path;

        internal StorageItemContentProperties(string path) { this.path = path; }

        public Task<IDictionary<string, object>> RetrievePropertiesAsync(IEnumerable<string> propertiesToRetrieve)
        {
            IDictionary<string, object> found = new Dictionary<string, object>();
            // Only System.FreeSpace is filled in and other names are left out of the result,
            // whereas the real property store returns any requested system property it holds.
            foreach (var name in propertiesToRetrieve)
                if (name == "System.FreeSpace")
                    found[name] = (ulong)new DriveInfo(path).AvailableFreeSpace;
            return Task.FromResult(found);
        }
    }
}

namespace Windows.Storage.Streams
{
    public interface IBuffer
    {
        uint Length { get; set; }
    }

    /// <summary>A buffer over a byte array.</summary>
    sealed class ByteBuffer : IBuffer
    {
        internal readonly byte[] Bytes;
        public ByteBuffer(byte[] bytes) { Bytes = bytes; Length = (uint)bytes.Length; }
        public uint Length { get; set; }
    }

    public interface IInputStream : IDisposable { }
    public interface IOutputStream : IDisposable { }
    public interface IRandomAccessStream : IInputStream, IOutputStream { }

    /// <summary>A WinRT stream over a .NET stream.</summary>
    sealed class StreamAdapter : IRandomAccessStream
    {
        internal readonly Stream Inner;
        public StreamAdapter(Stream inner) { Inner = inner; }
        public void Dispose() { Inner.Dispose(); }
    }

    public static class RandomAccessStream
    {
        public static async Task<ulong> CopyAsync(IInputStream source, IOutputStream destination)
        {
            var from = ((StreamAdapter)source).Inner;
            var to = ((StreamAdapter)destination).Inner;
            long start = to.CanSeek ? to.Position : 0;
            await from.CopyToAsync(to);
            await to.FlushAsync();
            // When the destination cannot seek, this returns 0 instead of the number of bytes
            // copied, which the real CopyAsync always reports.
            return to.CanSeek ? (ulong)(to.Position - start) : 0;
        }
    }
}

namespace System.IO
{
    /// <summary>Stand-in for the .NET bridges between WinRT streams and .NET streams.</summary>
    public static class WindowsRuntimeStreamExtensions
    {
        /// <summary>
        /// These bridges only accept streams made by this stub's StreamAdapter, and any other
        /// IInputStream or IOutputStream throws InvalidCastException. The .NET bridges wrap any
        /// WinRT stream.
        /// </summary>
        public static Stream AsStreamForRead(this IInputStream windowsRuntimeStream) { return ((StreamAdapter)windowsRuntimeStream).Inner; }
        public static Stream AsStreamForWrite(this IOutputStream windowsRuntimeStream) { return ((StreamAdapter)windowsRuntimeStream).Inner; }
        public static IInputStream AsInputStream(this Stream stream) { return new StreamAdapter(stream); }
        public static IOutputStream AsOutputStream(this Stream stream) { return new StreamAdapter(stream); }
    }

    public static class WindowsRuntimeStorageExtensions
    {
        public static Task<Stream> OpenStreamForReadAsync(this global::Windows.Storage.IStorageFile windowsRuntimeFile)
        {
            return Task.FromResult<Stream>(new FileStream(windowsRuntimeFile.Path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete));
        }

        public static Task<Stream> OpenStreamForWriteAsync(this global::Windows.Storage.IStorageFile windowsRuntimeFile)
        {
            return Task.FromResult<Stream>(new FileStream(windowsRuntimeFile.Path, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite | FileShare.Delete));
        }
    }
}

namespace System.Runtime.InteropServices.WindowsRuntime
{
    public static class WindowsRuntimeBufferExtensions
    {
        public static byte[] ToArray(this IBuffer source)
        {
            // The cast makes any IBuffer that this stub's ByteBuffer did not create throw
            // InvalidCastException, whereas the .NET ToArray reads any buffer.
            var bytes = ((ByteBuffer)source).Bytes;
            return bytes.Length == source.Length ? (byte[])bytes.Clone() : bytes.Take((int)source.Length).ToArray();
        }
    }
}

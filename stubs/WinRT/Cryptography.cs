// Stand-in for the phone OS: Windows.Security.Cryptography, handing on to System.Security.Cryptography.
using System;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Text;
using Windows.Storage.Streams;

namespace Windows.Security.Cryptography
{
    public enum BinaryStringEncoding { Utf8 = 0 }

    public static class CryptographicBuffer
    {
        public static IBuffer ConvertStringToBinary(string value, BinaryStringEncoding encoding)
        {
            // The encoding argument is ignored and the string is always encoded as UTF-8; the real
            // CryptographicBuffer also honours the UTF-16 values of BinaryStringEncoding.
            return new ByteBuffer(Encoding.UTF8.GetBytes(value));
        }

        public static string EncodeToBase64String(IBuffer buffer) { return Convert.ToBase64String(buffer.ToArray()); }

        public static string EncodeToHexString(IBuffer buffer) { return Convert.ToHexString(buffer.ToArray()).ToLowerInvariant(); }
    }
}

namespace Windows.Security.Cryptography.Core
{
    public static class MacAlgorithmNames
    {
        public static string HmacSha1 { get { return "HMAC_SHA1"; } }
    }

    public static class HashAlgorithmNames
    {
        public static string Sha1 { get { return "SHA1"; } }
    }

    public sealed class CryptographicKey
    {
        internal readonly byte[] Material;
        internal CryptographicKey(byte[] material) { Material = material; }
    }

    public sealed class MacAlgorithmProvider
    {
        MacAlgorithmProvider() { }

        public static MacAlgorithmProvider OpenAlgorithm(string algorithm)
        {
            // Only HMAC_SHA1 opens in this stub; the real provider also opens the other
            // MacAlgorithmNames, such as HMAC_SHA256.
            if (algorithm != MacAlgorithmNames.HmacSha1)
                throw new ArgumentException("Unsupported algorithm: " + algorithm);
            return new MacAlgorithmProvider();
        }

        public CryptographicKey CreateKey(IBuffer keyMaterial) { return new CryptographicKey(keyMaterial.ToArray()); }
    }

    public static class CryptographicEngine
    {
        public static IBuffer Sign(CryptographicKey key, IBuffer data)
        {
            return new ByteBuffer(global::System.Security.Cryptography.HMACSHA1.HashData(key.Material, data.ToArray()));
        }
    }

    public sealed class HashAlgorithmProvider
    {
        HashAlgorithmProvider() { }

        public static HashAlgorithmProvider OpenAlgorithm(string algorithm)
        {
            if (algorithm != HashAlgorithmNames.Sha1)
                throw new ArgumentException("Unsupported algorithm: " + algorithm);
            return new HashAlgorithmProvider();
        }

        public uint HashLength { get { return 20; } }

        public IBuffer HashData(IBuffer data) { return new ByteBuffer(global::System.Security.Cryptography.SHA1.HashData(data.ToArray())); }
    }
}

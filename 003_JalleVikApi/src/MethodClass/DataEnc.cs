/*
 * Hashes a string with a fixed salt appended into a hex SHA-1 digest, returning null for blank
 * input or for any failure. It also maps network descriptions to small integer codes: cellular
 * data classes through NetworkType, and the app's connection kind through NetworkPhoneType.
 */
using System;
using Windows.Networking.Connectivity;
using Windows.Security.Cryptography;
using Windows.Security.Cryptography.Core;
using JalleVik.Api.ApiHelper;
namespace JalleVik.Api.MethodClass
{
    public class DataEnc
    {
        public static String CalculateHashForString(String DataString)
        {
            // Null, empty or whitespace-only input returns null before any hashing, so the salt is
            // never hashed on its own.
            if (string.IsNullOrWhiteSpace(DataString))
            {
                return (null);
            }
            try
            {
                HashAlgorithmProvider HashAlgorithm = HashAlgorithmProvider.OpenAlgorithm(HashAlgorithmNames.Sha1);
                //binary value of the Input string
                Windows.Storage.Streams.IBuffer iBuffer = CryptographicBuffer.ConvertStringToBinary(DataString + ApiUtility.salt_enc_device_id, BinaryStringEncoding.Utf8);
                Windows.Storage.Streams.IBuffer DataHashed = HashAlgorithm.HashData(iBuffer);
                // SHA-1 digests are 20 bytes, so a successful result is a 40-character hex string.
                if (DataHashed.Length != HashAlgorithm.HashLength)
                {
                    throw new InvalidOperationException("HashAlgorithmProvider failed to generate a hash of proper length!");
                }
                //return the hash        
                return CryptographicBuffer.EncodeToHexString(DataHashed);
            }
            catch (Exception ex)
            {
            }
            // Reached only when the try block throws, so callers get the same null as for blank
            // input and cannot tell the two cases apart.
            return null;
        }

        /// <summary>
        /// Some classes share a code: Cdma1xRtt and Cdma3xRtt both give 7, and None and every class
        /// not listed give 0.
        /// </summary>
        public static int NetworkType(WwanDataClass data)
        {
            switch (data)
            {
                    
                case WwanDataClass.Gprs:
                    return 1;
                case WwanDataClass.Edge:
                    return 2;
                case WwanDataClass.Cdma1xRtt:
                    return 7;
                case WwanDataClass.Cdma1xEvdo:
                    return 4;
                case WwanDataClass.Cdma1xEvdoRevA:
                    return 5;
                case WwanDataClass.Umts:
                    return 3;
                case WwanDataClass.Hsdpa:
                    return 8;
                case WwanDataClass.Hsupa:
                    return 9;
                case WwanDataClass.LteAdvanced:
                    return 13;
                case WwanDataClass.None:
                    return 0;
                case WwanDataClass.Cdma3xRtt:
                    return 7;
                case WwanDataClass.Cdma1xEvdoRevB:
                    return 6;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Mobile gives 1 and WiFi gives 2; any other value gives 0.
        /// </summary>
        public static int NetworkPhoneType(ApiHelper.NetworkType n)
        {
            switch (n)
            {
                case ApiHelper.NetworkType.Mobile :
                    return 1;
                case ApiHelper.NetworkType.WiFi :
                    return 2;
                default:
                    return 0;
            }
        }
    }
}

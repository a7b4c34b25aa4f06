/*
 * Holds app-wide API constants and shared static settings, and builds relative storage paths for
 * songs. Three URL constants name the prod, test and m_url_stag endpoints. m_base_url is a
 * separate mutable field that starts with the same value as m_url_prod, so code that switches
 * endpoints must assign it. The static strings are process-wide mutable state that start empty,
 * and the four path helpers only join strings, with no escaping or validation.
 */
using System;
using System.Net.NetworkInformation;


namespace JalleVik.Api.ApiHelper
{
    public class ApiUtility
    {

        public const string isBsyTest = "true";
        public const string osVersion = "8.1";

        public const string m_url_prod = "http://api.musicservice.example";
        public const string m_url_test = "http://apitest.musicservice.example";
        public const string m_url_stag = "http://203.0.113.10:8080";
        /// <summary>
        /// Has no initialiser, so it stays null until some caller assigns it.
        /// </summary>
        public static String DeviceID;
        /// <summary>
        /// Builds a new EasClientDeviceInformation on every call; nothing is cached between calls.
        /// </summary>
        public static Windows.Security.ExchangeActiveSyncProvisioning.EasClientDeviceInformation GetDeviceDetail()
        {

            var deviceInfo = new Windows.Security.ExchangeActiveSyncProvisioning.EasClientDeviceInformation();


            return deviceInfo;
        }

        public static String userAgent = "";
        public static String appVersion = "";
        public static String buildVersion = "";
        public static String resolution = "";
        public static String carrier = "";
        public static String operators = "";
        public static String m_base_url = "http://api.musicservice.example";
        /// <summary>
        /// The (hours, minutes, seconds) constructor gives a 60-second span.
        /// </summary>
        public static TimeSpan SOCKET_TIMEOUT = new TimeSpan(0, 0, 60);
        public static NetworkType network_type = NetworkType.Mobile;
        public static Windows.Networking.Connectivity.WwanDataClass network_signal_type = Windows.Networking.Connectivity.WwanDataClass.Custom;

        public static string salt_enc_device_id = "YOUR_DEVICE_ID_SALT";

        public static string getFileFormat(string songid)
        {
            // Relative path under the "cyvilio" folder, with Windows backslash separators. The
            // song ID is used as the file name with no extension.
            return "cyvilio\\" + songid;
        }

        /// <summary>
        /// Same song ID as getFileFormat but under the "tempdownload" subfolder, so the temporary
        /// and final paths for one song never collide.
        /// </summary>
        public static string getTempFileFormat(string songid)
        {
            return "cyvilio\\tempdownload\\" + songid;
        }

        /// <summary>
        /// Example: title "Song", album "Hits" gives cyvilio\tempdownload\Hits\Song.mp3; characters
        /// that are invalid in file names pass through unchanged.
        /// </summary>
        public static string getTempExportFormat(string title,string album)
        {
            return "cyvilio\\tempdownload\\" + album + "\\" + title + ".mp3";
        }

        /// <summary>
        /// Same layout as getTempExportFormat without the "tempdownload" level, so moving a file
        /// between the two paths keeps the album\title.mp3 tail.
        /// </summary>
        public static string getSaveExportFormat(string title, string album)
        {
            return "cyvilio\\" + album + "\\" + title + ".mp3";
        }
    }
}

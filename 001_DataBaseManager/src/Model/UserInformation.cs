/*
 * Sealed holder of per-user client and device details, each kept as a plain string with a public
 * getter and setter.
 */
namespace DataBaseManager.Model
{
    public sealed class UserInformation
    {
        public string UserAgent
        {
            get;
            set;
        }

        public string AppVersion
        {
            get;
            set;
        }

        public string BuildVersion
        {
            get;
            set;
        }

        public string DeviceID
        {
            get;
            set;
        }

        /// <summary>
        /// Held as one string rather than separate width and height numbers, so any format parsing
        /// is left to callers.
        /// </summary>
        public string Resolution
        {
            get;
            set;
        }

        public string Carrier
        {
            get;
            set;
        }

        public string LanguageID
        {
            get;
            set;
        }

        public string UserID
        {
            get;
            set;
        }

        /// <summary>
        /// Like the other properties, an ordinary auto-property with no validation.
        /// </summary>
        public string ProfileToken
        {
            get;
            set;
        }
    }
}

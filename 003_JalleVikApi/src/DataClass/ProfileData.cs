/*
 * Holds a user's profile settings and account fields, and no setter raises a change notification.
 * Most reference members start null, but SelectedContentLangs starts as an empty list and Lang as
 * an empty string, so those two can be read without a null check. ContentLang, CircleLang and
 * SelectedContentLangs are separate lists, and nothing here keeps them in step.
 */
using System.Collections.Generic;

namespace JalleVik.Api.DataClass
{
    public class ProfileData : ModelBase
    {
        /// <summary>
        /// A string, so no date parsing or format check happens here.
        /// </summary>
        private string _autoRenewalDate;

        public string AutoRenewalDate
        {
            get { return _autoRenewalDate; }
            set { _autoRenewalDate = value; }
        }
        private List<string> _circleLang;

        public List<string> CircleLang
        {
            get { return _circleLang; }
            set { _circleLang = value; }
        }
        private string _uid;

        public string Uid
        {
            get { return _uid; }
            set { _uid = value; }
        }
        /// <summary>
        /// A list here, while ItemData.ContentLang is a single string.
        /// </summary>
        private List<string> _contentLang;
        public List<string> ContentLang
        {
            get { return _contentLang; }
            set { _contentLang = value; }
        }
        private bool _md;

        public bool Md
        {
            get { return _md; }
            set { _md = value; }
        }
        private bool _notifications;

        public bool Notifications
        {
            get { return _notifications; }
            set { _notifications = value; }
        }
        /// <summary>
        /// Stored exactly as assigned, with no validation or expiry handling here.
        /// </summary>
        private string _token;

        public string Token
        {
            get { return _token; }
            set { _token = value; }
        }
        /// <summary>
        /// An int, so its largest value is 2,147,483,647, while the other timestamps in this code
        /// are longs.
        /// </summary>
        private int _lastAutoRenewalOffSettingTimestamp;
        
        public int LastAutoRenewalOffSettingTimestamp
        {
            get { return _lastAutoRenewalOffSettingTimestamp; }
            set { _lastAutoRenewalOffSettingTimestamp = value; }
        }
        private string _name;

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        private bool _autoPlaylists;

        public bool AutoPlaylists
        {
            get { return _autoPlaylists; }
            set { _autoPlaylists = value; }
        }
        private bool _purge;

        public bool Purge
        {
            get { return _purge; }
            set { _purge = value; }
        }
        private bool _dupd;

        public bool Dupd
        {
            get { return _dupd; }
            set { _dupd = value; }
        }
        private string _carrier;

        public string Carrier
        {
            get { return _carrier; }
            set { _carrier = value; }
        }
        /// <summary>
        /// AutoRenewal is a plain bool, set independently of AutoRenewalDate and
        /// LastAutoRenewalOffSettingTimestamp.
        /// </summary>
        private bool _autoRenewal;

        public bool AutoRenewal
        {
            get { return _autoRenewal; }
            set { _autoRenewal = value; }
        }
        /// <summary>
        /// Starts as an empty string, not null, so string methods can be called on it before any
        /// assignment.
        /// </summary>
        private string _lang=string.Empty;

        public string Lang
        {
            get { return _lang; }
            set { _lang = value; }
        }
        private string _downloadQuality;

        public string DownloadQuality
        {
            get { return _downloadQuality; }
            set { _downloadQuality = value; }
        }
        private bool _shownActivationOfferPopup;

        public bool ShownActivationOfferPopup
        {
            get { return _shownActivationOfferPopup; }
            set { _shownActivationOfferPopup = value; }
        }
        /// <summary>
        /// A bool here, while SubscriptionData.Status is a string.
        /// </summary>
        private bool _status;

        public bool Status
        {
            get { return _status; }
            set { _status = value; }
        }
        /// <summary>
        /// Starts as an empty list, but the setter accepts null, which would leave later readers
        /// with null.
        /// </summary>
        private List<string> _selectedContentLangs = new List<string>();

        public List<string> SelectedContentLangs
        {
            get { return _selectedContentLangs; }
            set { _selectedContentLangs = value; }
        }
        private string _msisdn;

        public string Msisdn
        {
            get { return _msisdn; }
            set { _msisdn = value; }
        }
        string _avatar;

        public string Avatar
        {
            get { return _avatar; }
            set { _avatar = value; }
        }
        /// <summary>
        /// SongQuality and DownloadQuality are separate free-text strings; no allowed values are
        /// enforced.
        /// </summary>
        string _songQuality;

        public string SongQuality
        {
            get { return _songQuality; }
            set { _songQuality = value; }
        }
    }
}

/*
 * Defines response models for configuration, streaming, subscription and version data. ConfigData
 * combines a SubscriptionData, a VersionConfigData and a ProfileData with two flags, each null or
 * false until assigned. Every class derives from ModelBase, but no setter here calls
 * RaisePropertyChanged.
 */
namespace JalleVik.Api.DataClass
{
    /// <summary>
    /// Declares no members, so an instance carries only what ModelBase defines.
    /// </summary>
    public class BasicDataClass : ModelBase
    { }

    public class ConfigData : ModelBase
    {
        /// <summary>
        /// Subscription, VersionConfig and Profile start null, so reading a nested field such as
        /// Subscription.Status needs a null check first.
        /// </summary>
        private SubscriptionData _subscription;

        public SubscriptionData Subscription
        {
            get { return _subscription; }
            set { _subscription = value; }
        }
        private VersionConfigData _versionConfig;

        public VersionConfigData VersionConfig
        {
            get { return _versionConfig; }
            set { _versionConfig = value; }
        }
        /// <summary>
        /// Both flags default to false when never assigned.
        /// </summary>
        private bool _disableProactiveFeedback;

        public bool DisableProactiveFeedback
        {
            get { return _disableProactiveFeedback; }
            set { _disableProactiveFeedback = value; }
        }
        private bool _enableRestoreButton;

        public bool EnableRestoreButton
        {
            get { return _enableRestoreButton; }
            set { _enableRestoreButton = value; }
        }
        private ProfileData _profile;

        public ProfileData Profile
        {
            get { return _profile; }
            set { _profile = value; }
        }

    }

    /// <summary>
    /// Wraps a single Msisdn string; ProfileData also has its own Msisdn property, and nothing here
    /// links the two.
    /// </summary>
    public class msisdnData : ModelBase
    {
        private string _msisdn;

        public string Msisdn
        {
            get { return _msisdn; }
            set { _msisdn = value; }
        }
    }

    /// <summary>
    /// Holds a stream lookup result: format, URL, an interim URL, a message line, a success flag
    /// and a numeric code.
    /// </summary>
    public class SongStremData : ModelBase
    {

        private string _format;

        public string Format
        {
            get { return _format; }
            set { _format = value; }
        }
        /// <summary>
        /// Success and Code are stored independently; nothing ties a particular code to true or
        /// false.
        /// </summary>
        private bool _success;

        public bool Success
        {
            get { return _success; }
            set { _success = value; }
        }
        private string _url;

        public string Url
        {
            get { return _url; }
            set { _url = value; }
        }
        private string _line1;

        public string Line1
        {
            get { return _line1; }
            set { _line1 = value; }
        }
        private string _intrimUrl;

        public string IntrimUrl
        {
            get { return _intrimUrl; }
            set { _intrimUrl = value; }
        }
        /// <summary>
        /// Defaults to 0 when never assigned, so 0 cannot be told apart from an unset code.
        /// </summary>
        private int _code;

        public int Code
        {
            get { return _code; }
            set { _code = value; }
        }
    }

    /// <summary>
    /// Subscription state and display texts; every property is a plain field wrapper.
    /// </summary>
    public class SubscriptionData : ModelBase
    {
        private string _status;

        public string Status
        {
            get { return _status; }
            set { _status = value; }
        }
        /// <summary>
        /// DaysToExpire and ExpireTimestamp are stored separately; neither is computed from the
        /// other.
        /// </summary>
        private int _daysToExpire;

        public int DaysToExpire
        {
            get { return _daysToExpire; }
            set { _daysToExpire = value; }
        }
        private string _purchaseUrl;

        public string PurchaseUrl
        {
            get { return _purchaseUrl; }
            set { _purchaseUrl = value; }
        }
        private long _expireTimestamp;

        public long ExpireTimestamp
        {
            get { return _expireTimestamp; }
            set { _expireTimestamp = value; }
        }
        /// <summary>
        /// An int here, while the prices on HelloTuneData and ItemData are strings.
        /// </summary>
        private int _price;

        public int Price
        {
            get { return _price; }
            set { _price = value; }
        }
        private int _packValidityInDays;

        public int PackValidityInDays
        {
            get { return _packValidityInDays; }
            set { _packValidityInDays = value; }
        }
        private int _songsLimit;

        public int SongsLimit
        {
            get { return _songsLimit; }
            set { _songsLimit = value; }
        }
        private bool _autoRenewalOn;

        public bool AutoRenewalOn
        {
            get { return _autoRenewalOn; }
            set { _autoRenewalOn = value; }
        }
        private bool _offerPackAvailed;

        public bool OfferPackAvailed
        {
            get { return _offerPackAvailed; }
            set { _offerPackAvailed = value; }
        }
        private string _message;

        public string Message
        {
            get { return _message; }
            set { _message = value; }
        }
        private string _headerMessage;

        public string HeaderMessage
        {
            get { return _headerMessage; }
            set { _headerMessage = value; }
        }
        private string _buttonText;

        public string ButtonText
        {
            get { return _buttonText; }
            set { _buttonText = value; }
        }
        private string _statusMessage;

        public string StatusMessage
        {
            get { return _statusMessage; }
            set { _statusMessage = value; }
        }
        /// <summary>
        /// Kept as a string and not parsed into a colour here.
        /// </summary>
        private string _statusMessageColor;

        public string StatusMessageColor
        {
            get { return _statusMessageColor; }
            set { _statusMessageColor = value; }
        }
        private int _productId;

        public int ProductId
        {
            get { return _productId; }
            set { _productId = value; }
        }
        /// <summary>
        /// Independent of Status and AutoRenewalOn; nothing keeps these three consistent.
        /// </summary>
        private bool _isUnsubscribed;

        public bool IsUnsubscribed
        {
            get { return _isUnsubscribed; }
            set { _isUnsubscribed = value; }
        }
    }

    /// <summary>
    /// Uses lower-camel auto-properties, unlike the field-backed PascalCase properties in the other
    /// classes here; all four start null.
    /// </summary>
    public class SubscriptionStatusData : ModelBase
    {
        public string uid { get; set; }
        public string resultLine2 { get; set; }
        public string resultLine1 { get; set; }
        public string headerMessage { get; set; }
    }

    /// <summary>
    /// Holds minimum and target version numbers for two platforms plus update texts; comparing them
    /// with a running version is left to callers.
    /// </summary>
    public class VersionConfigData : ModelBase
    {
        private int _minIoseVrsion;

        public int MinIoseVrsion
        {
            get { return _minIoseVrsion; }
            set { _minIoseVrsion = value; }
        }
        private int _minAndroidVersion;

        public int MinAndroidVersion
        {
            get { return _minAndroidVersion; }
            set { _minAndroidVersion = value; }
        }
        /// <summary>
        /// There are two separate title/message pairs, for an available update and a critical one;
        /// nothing here chooses which one applies.
        /// </summary>
        private string _updateAvailableTitle;

        public string UpdateAvailableTitle
        {
            get { return _updateAvailableTitle; }
            set { _updateAvailableTitle = value; }
        }
        private int _targetIosVersion;

        public int TargetIosVersion
        {
            get { return _targetIosVersion; }
            set { _targetIosVersion = value; }
        }
        private string _updateAvailableMessage;

        public string UpdateAvailableMessage
        {
            get { return _updateAvailableMessage; }
            set { _updateAvailableMessage = value; }
        }
        /// <summary>
        /// Stored as a plain string, not checked as a URL.
        /// </summary>
        private string _apkDownloadUrl;

        public string ApkDownloadUrl
        {
            get { return _apkDownloadUrl; }
            set { _apkDownloadUrl = value; }
        }
        private string _criticalUpdateTitle;

        public string CriticalUpdateTitle
        {
            get { return _criticalUpdateTitle; }
            set { _criticalUpdateTitle = value; }
        }
        private string _criticalUpdateMessage;

        public string CriticalUpdateMessage
        {
            get { return _criticalUpdateMessage; }
            set { _criticalUpdateMessage = value; }
        }
        private int _targetAndroidVersion;

        public int TargetAndroidVersion
        {
            get { return _targetAndroidVersion; }
            set { _targetAndroidVersion = value; }
        }
    }
}

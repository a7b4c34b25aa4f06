/*
 * Stores app settings under fixed string keys through SettingHelper. Simple values go through the
 * synchronous ReadSettingsValue/SaveSettingsValue pair and fall back to a default when a key is
 * absent. Whole objects go through the generic SettingHelper<T> LoadAsync/SaveAsync/DeleteAsync,
 * with any exception turned into null or false. UserProfile, SubscriptionData and SearchText keep
 * a static in-memory copy: their getters never read storage, so they stay null until assigned, and
 * GetUserProfile/GetSubscription must be called to load the persisted copies.
 */
using DataBaseManager.Model;
using System.Collections.Generic;
using System.Threading.Tasks;
using JalleVik.Api.DataClass;

namespace DataBaseManager.HelperClass
{
    public class AppSetting
    {
        /// <summary>
        /// Key under which FirstTime is saved; the stored value is read back as a bool, so changing
        /// the string orphans earlier saved values.
        /// </summary>
        private const string SettingFirstTime = "SettingFistTime";
        private const string SettingAnalyticsPushCount = "SettingAnalyticsPushCount";
        private const string profileSettings = "profileSettings";
        private static ProfileData _userProfile;
        private const string SubscriptionRecord = "subscriptionRecord";
        private static SubscriptionData _subscriptionData;
        private const string SearchUserText = "searchUserText";
        private static List<string> _searchText;
        private const string subscriptionPackSetting = "subscriptionPackSetting";

        public bool FirstTime
        {
            get
            {
                // Returns false only when a value is stored and it is false; a missing key or
                // stored true both yield true. The cast throws if the stored object is not a bool.
                if (new SettingHelper().ReadSettingsValue(SettingFirstTime) != null && !(bool)new SettingHelper().ReadSettingsValue(SettingFirstTime))
                {
                    return false;
                }
                return true;

            }
            set
            {
                new SettingHelper().SaveSettingsValue(SettingFirstTime, value);
            }
        }

        public static int AnalyticsPushCount
        {
            get
            {
                if (new SettingHelper().ReadSettingsValue(SettingAnalyticsPushCount) != null)
                {
                    // The stored object must be a boxed int, otherwise the cast throws.
                    return (int)new SettingHelper().ReadSettingsValue(SettingAnalyticsPushCount);
                }
                // Nothing stored yet, so 240 is reported until a value is saved.
                return 240;
            }
            set
            {
                new SettingHelper().SaveSettingsValue(SettingAnalyticsPushCount, value);
            }
        }

        public static ProfileData UserProfile
        {
            // Returns only the cached field, never storage.
            get { return _userProfile; }
            set
            {
                _userProfile = value;
                // The cache changes first, then the save starts without being awaited, so the
                // setter returns before the write completes.
                SaveUserProfile(value);
            }
        }

        public static SubscriptionData SubscriptionData
        {
            get { return _subscriptionData; }
            set
            {
                _subscriptionData = value;
                SaveSubscription(value);
            }
        }

        public static List<string> SearchText
        {
            get { return _searchText; }
            set
            {
                _searchText = value;
                SaveSearchText(value);
            }
        }

        /// <summary>
        /// Any exception from LoadAsync, of any kind, is reported as null.
        /// </summary>
        public static async Task<SubscriptionDataPackList> GetSubscriptionDataPackList()
        {
            try
            {
                return await new SettingHelper<SubscriptionDataPackList>().LoadAsync(subscriptionPackSetting);
            }
            catch
            {
                return null;
            }
        }

        public static async Task<bool> SaveSubscriptionDataPackList(SubscriptionDataPackList data)
        {
            try
            {
                await new SettingHelper<SubscriptionDataPackList>().SaveAsync(subscriptionPackSetting, data);
                // True only after SaveAsync finished without throwing.
                return true;
            }
            catch
            {
                return false;
            }
        }

        public static async Task<ProfileData> GetUserProfile()
        {
            try
            {
                return await new SettingHelper<ProfileData>().LoadAsync(profileSettings);
            }
            catch
            {
                return null;
            }
        }

        public static async Task<SubscriptionData> GetSubscription()
        {
            try
            {
                return await new SettingHelper<SubscriptionData>().LoadAsync(SubscriptionRecord);
            }
            catch
            {
                return null;
            }
        }


        /// <summary>
        /// async void, so the setter calling it cannot await it and does not see exceptions raised
        /// by SaveAsync.
        /// </summary>
        private static async void SaveSubscription(SubscriptionData data)
        {
            await new SettingHelper<SubscriptionData>().SaveAsync(SubscriptionRecord, data);
        }

        private static async void SaveUserProfile(ProfileData data)
        {
            await new SettingHelper<ProfileData>().SaveAsync(profileSettings, data);
        }

        private static async void SaveSearchText(List<string> data)
        {
            await new SettingHelper<List<string>>().SaveAsync(SearchUserText, data);
        }
        private const string SettingUserLanguage = "_SettingUserLanguage";

        public static string UserLanguage
        {
            get
            {
                // Missing key gives an empty string; any stored object is converted with ToString.
                var o = new SettingHelper().ReadSettingsValue(SettingUserLanguage);
                if (o != null)
                {
                    return o.ToString();
                }
                return "";
            }
            set
            {
                new SettingHelper().SaveSettingsValue(SettingUserLanguage, value);
            }
        }

        private const string SettingWnsUrl = "_SettingWnsUrl";

        public static string WnsUrl
        {
            get
            {
                var o = new SettingHelper().ReadSettingsValue(SettingWnsUrl);
                if (o != null)
                {
                    return o.ToString();
                }
                return "";
            }
            set
            {
                new SettingHelper().SaveSettingsValue(SettingWnsUrl, value);
            }
        }

        private const string SettingWifiDownload = "_SettingWifiDownload";

        public static string DownloadOverWifiOnly
        {
            get
            {
                var o = new SettingHelper().ReadSettingsValue(SettingWifiDownload);
                if (o != null)
                {
                    return o.ToString();
                }
                // The default is the text "false", not a bool, so callers compare strings.
                return "false";
            }
            set
            {
                new SettingHelper().SaveSettingsValue(SettingWifiDownload, value);
            }
        }

        private const string SettingFeatured = "SettingFeatured";
        /// <summary>
        /// Unlike most members here, the Featured methods are instance methods and need an
        /// AppSetting object.
        /// </summary>
        public async Task<Featured> GetFeatured()
        {
            try
            {
                return await new SettingHelper<Featured>().LoadAsync(SettingFeatured);
            }
            catch
            {
                return null;
            }
        }

        public async Task<bool> DeleteFeatured()
        {
            try
            {
                await new SettingHelper<Featured>().DeleteAsync(SettingFeatured);
                return true;
            }
            catch
            {
                return false;
            }
        }

        public async Task<bool> SaveFeatured(Featured items)
        {
            try
            {
                // A null argument skips the write, leaves any stored Featured untouched and still
                // returns true.
                if (items != null)
                    await new SettingHelper<Featured>().SaveAsync(SettingFeatured, items);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Starts as "HOME" on each run; the getter never reads the saved "screenId" key back.
        /// </summary>
        private static string _screenId = "HOME";
        public static string ScreenId
        {
            get { return _screenId; }
            set
            {
                // Only a changed value is written to storage and cached.
                if (value != _screenId)
                {
                    new SettingHelper().SaveSettingsValue("screenId", value);
                    _screenId = value;
                }
            }
        }

        private static string _PlayerMode = "MUSIC";
        public static string PlayerMode
        {
            get
            {
                // A stored "PlayerType" wins over the field, so the field's "MUSIC" value is
                // returned only when nothing is stored. Storage is read twice here.
                if (new SettingHelper().ReadSettingsValue("PlayerType") != null)
                    return new SettingHelper().ReadSettingsValue("PlayerType").ToString();
                return _PlayerMode;
            }
            set
            {
                // Compared against the current mode, stored or default, so an unchanged value
                // skips the write.
                if (value != PlayerMode)
                {
                    new SettingHelper().SaveSettingsValue("PlayerType", value);
                    // The field is kept in step with storage, although the getter only falls back
                    // to it when no value is stored.
                    _PlayerMode = value;
                }
            }
        }
    }
}

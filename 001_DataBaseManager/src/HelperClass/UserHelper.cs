/*
 * Stores one UserInformation record as a JSON string under a single settings key and reads it
 * back. UpdateContact serializes the whole object through SettingHelper, and Get reparses that
 * string and copies seven named fields into a new object. Failures in both methods are swallowed,
 * so Get falls back to an empty UserInformation.
 */
using DataBaseManager.Model;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Windows.Storage;

namespace DataBaseManager.HelperClass
{
    public class UserHelper
    {
        #region Declaration

        /// <summary>
        /// Settings key shared by Get and UpdateContact.
        /// </summary>
        const string TableName = "dbUserHelper";
        #endregion


        #region Private
        #endregion

        #region Public
        object GetObject(string data)
        {
            return JsonConvert.DeserializeObject<object>(data);
        }

        public UserInformation Get()
        {

            try
            {
                object index = new SettingHelper().ReadSettingsValue(TableName);

                var user = GetObject(index.ToString());

                if (user != null)
                {
                    // Each field reparses the JSON; a missing key gives a null token, so ToString
                    // throws and the catch returns an empty object.
                    return new UserInformation
                    {
                        UserID=JObject.Parse(user.ToString())["UserID"].ToString(),
                        UserAgent= JObject.Parse(user.ToString())["UserAgent"].ToString(),
                        ProfileToken = JObject.Parse(user.ToString())["ProfileToken"].ToString(),
                        DeviceID = JObject.Parse(user.ToString())["DeviceID"].ToString(),
                        BuildVersion = JObject.Parse(user.ToString())["BuildVersion"].ToString(),
                        AppVersion = JObject.Parse(user.ToString())["AppVersion"].ToString(),
                        LanguageID = JObject.Parse(user.ToString())["LanguageID"].ToString(),
                    };
                }
            }
            catch
            {

            }

            // Reached when nothing is stored, parsing fails or a field is absent.
            return new UserInformation();
        }

        public void UpdateContact(UserInformation contact)
        {
            try
            {
                // Replaces the whole stored record and does not merge it with earlier values.
                new SettingHelper().SaveSettingsValue(TableName, JsonConvert.SerializeObject(contact));

            }
            catch
            {


            }

        }
        #endregion
    }
}

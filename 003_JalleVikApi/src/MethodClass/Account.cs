/*
 * Wraps calls to a music web API, most of them under /music/v2: account, profile, OTP,
 * configuration, featured, content, radio, trending-artist, mood and subscription endpoints. Each
 * call comes back as a typed result object. Every method builds a path (and, for posts, a JObject
 * body) and passes it with the token, uid and cancellation source to GetRequestHelper or
 * PostRequestHelper. The reply's Status flag and Message text then decide the outcome. On success
 * Message is deserialized with Json.NET and ResponseStatus is set to true; a JsonException or a
 * failed call puts the message into Error instead. Device details come from static ApiUtility
 * values, and list results get per-item FullJson strings (and, for content, PageKey values) after
 * parsing.
 */
using System;
using Newtonsoft.Json;
using System.Threading.Tasks;
using JalleVik.Api.DataClass;
using JalleVik.Api.ApiHelper;
using System.Threading;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;



namespace JalleVik.Api.MethodClass
{
    /// <summary>
    /// Declares no fields of its own; each method creates its own result object and depends only on
    /// its arguments, the static ApiUtility values and the two request helpers.
    /// </summary>
    public class Account : ModelBase
    {
        /// <summary>
        /// Calls GET /music/v2/account with empty strings for token and uid and returns the parsed
        /// body as msisdnData.
        /// </summary>
        public async Task<msisdnData> getAccount(CancellationTokenSource canceltoken)
        {
            // Starts as an empty instance so that the failure branches below have an object to
            // write Error into.
            msisdnData _responseData = new msisdnData();

            // The cancellation source goes to the helper unchanged, so cancelling it affects the
            // awaited request rather than anything in this method.
            var response = await GetRequestHelper.getRespDataWithSignature("/music/v2/account", "", "", canceltoken);

            // Status decides the branch and Message feeds both: the body text on success, the
            // helper's error text on failure.
            if (response.Status)
            {
                    try
                    {
                        // Replaces the placeholder; if the text is not valid JSON, the exception
                        // is thrown before the assignment, so the placeholder is the object that
                        // receives Error.
                        _responseData = JsonConvert.DeserializeObject<msisdnData>(response.Message);

                        // ResponseStatus is set only after deserialization succeeds, so true means
                        // a parsed body and not merely an answered request.
                        _responseData.ResponseStatus = true;
                    }
                    catch (JsonException exe)
                    {
                        _responseData.Error = exe.Message;
                    }
            }
            else
            {
                // The helper's text is copied through unchanged, and ResponseStatus keeps its
                // default value.
                _responseData.Error = response.Message;
            }
            // The same variable is returned on every path, so callers tell success, parse failure
            // and request failure apart by ResponseStatus and Error.
            return _responseData;
        }



        /// <summary>
        /// Posts the device's details to /music/v2/account, together with the caller's devicekey,
        /// resolution, otp, msisdn and carrier, and uses the user language as the lang query value.
        /// </summary>
        public async Task<ProfileData> postAccount(string userLang, string token, string uid, string devicekey, string resolution,string otp, string msisdn, string carrier, CancellationTokenSource canceltoken)
        {
            ProfileData _responseData = new ProfileData();

            // A null or empty language falls back to "en", so the query string always carries a
            // value; for example, a null userLang gives "/music/v2/account?lang=en".
            if (String.IsNullOrEmpty(userLang))
            {
                userLang = "en";
            }

            // JObject.Add throws on a duplicate key, so each body key may be added only once; the
            // order of the calls only sets the order of keys in the JSON text.
            JObject _reqObj = new JObject();
            _reqObj.Add("appversion", JToken.FromObject(String.IsNullOrEmpty(ApiUtility.appVersion) ? "0.0.0.0" : ApiUtility.appVersion));
            // GetDeviceDetail is called separately for osystem, devicetype and deviceversion, and
            // each call supplies just one property.
            _reqObj.Add("osystem", JToken.FromObject(ApiUtility.GetDeviceDetail().OperatingSystem));
            // osversion is a fixed literal and is not read from the device.
            _reqObj.Add("osversion", JToken.FromObject("8.1"));
            _reqObj.Add("deviceid", JToken.FromObject(ApiUtility.DeviceID));
            _reqObj.Add("devicetype", JToken.FromObject(ApiUtility.GetDeviceDetail().SystemManufacturer));
            _reqObj.Add("deviceversion", JToken.FromObject(ApiUtility.GetDeviceDetail().SystemProductName));
            _reqObj.Add("buildNumber", JToken.FromObject(String.IsNullOrEmpty(ApiUtility.buildVersion) ? "0" : ApiUtility.buildVersion));
            // From here on, the caller-supplied values are added as given, without the fallbacks
            // used for the ApiUtility fields.
            _reqObj.Add("devicekey", JToken.FromObject(devicekey));
            _reqObj.Add("resolution", JToken.FromObject(resolution));
            _reqObj.Add("operator", JToken.FromObject(String.IsNullOrEmpty(ApiUtility.operators) ? "" : ApiUtility.operators));
            _reqObj.Add("otp", JToken.FromObject(otp));
            _reqObj.Add("msisdn", JToken.FromObject(msisdn));
            _reqObj.Add("carrier", JToken.FromObject(carrier));

            // The token and uid are forwarded to the signing helper together with the body and the
            // cancellation source.
            var response = await PostRequestHelper.postRespDataWithSignature("/music/v2/account?lang=" + (userLang == "" ? "en" : userLang), token, uid, _reqObj, canceltoken);

            if (response.Status)
            {
                try
                {
                    _responseData = JsonConvert.DeserializeObject<ProfileData>(response.Message);
                    // The phone number is copied onto the result only when both otp and msisdn are
                    // non-empty; with an empty otp, Msisdn keeps whatever the server body held.
                    if(!String.IsNullOrEmpty(otp) && !String.IsNullOrEmpty(msisdn))
                    {
                        _responseData.Msisdn = msisdn;
                    }

                    _responseData.ResponseStatus = true;
                }
                catch (JsonException exe)
                {
                    _responseData.Error = exe.Message;
                }
            }
            else
            {
                _responseData.Error = response.Message;
            }
            return _responseData;
        }

        /// <summary>
        /// Reads the profile for the given token and uid through GET /music/v2/account/profile,
        /// with the same result handling as getAccount but typed as ProfileData.
        /// </summary>
        public async Task<ProfileData> getProfile(string token, string uid, CancellationTokenSource canceltoken)
        {
            ProfileData _responseData = new ProfileData();

            var response = await GetRequestHelper.getRespDataWithSignature("/music/v2/account/profile", token, uid, canceltoken);

            if (response.Status)
            {
                    try
                    {
                        _responseData = JsonConvert.DeserializeObject<ProfileData>(response.Message);

                        _responseData.ResponseStatus = true;
                    }
                    catch (JsonException exe)
                    {
                        _responseData.Error = exe.Message;
                    }
            }
            else
            {
                _responseData.Error = response.Message;
            }
            return _responseData;
        }

        /// <summary>
        /// Builds a partial profile body in which each optional argument appears only when it
        /// carries a value; a call with only name set posts {"name":...,"contentLang":[]}.
        /// </summary>
        public async Task<ProfileData> postProfile(string token, string uid, string devicekey, string name, string contentLang, string songQuality, string downloadQuality, bool? autoPlaylists, bool? notifications, CancellationTokenSource canceltoken)
        {
            ProfileData _responseData = new ProfileData();
            AvatarData _avatarResponse = new AvatarData();

            JObject _reqObj = new JObject();

            // Null and empty strings are treated the same way here and are left out of the body.
            if (!String.IsNullOrEmpty(devicekey))
            {
                _reqObj.Add("devicekey", JToken.FromObject(devicekey));
            }

            if (!String.IsNullOrEmpty(name))
            {
                _reqObj.Add("name", JToken.FromObject(name));
            }

            // contentLang is always present in the request. One language is sent as a one-element
            // array, and no language is sent as an empty array, which leaves the user's languages
            // as they are.
            if (!String.IsNullOrEmpty(contentLang))
            {
                List<string> langs = new List<string>();
                langs.Add(contentLang);
                _reqObj.Add("contentLang", JToken.FromObject(langs));
            }
            else
            {
                string[] str = { };
                _reqObj.Add("contentLang", JToken.FromObject(str));
            }

            // Quality values are sent as plain strings and are not checked against any set of
            // allowed values.
            if (!String.IsNullOrEmpty(songQuality))
            {
                _reqObj.Add("songQuality", JToken.FromObject(songQuality));
            }

            if (!String.IsNullOrEmpty(downloadQuality))
            {
                _reqObj.Add("downloadQuality", JToken.FromObject(downloadQuality));
            }

            // Only null is skipped, so an explicit false is still sent.
            if (autoPlaylists != null)
            {
                _reqObj.Add("autoPlaylists", JToken.FromObject(autoPlaylists));
            }

            if (notifications != null)
            {
                _reqObj.Add("notifications", JToken.FromObject(notifications));
            }

            // Posts to the same profile endpoint that postProfileUpdatePushNotificationUrl uses,
            // but with the fuller body built above.
            var response = await PostRequestHelper.postRespDataWithSignature("/music/v2/account/profile", token, uid, _reqObj, canceltoken);

            if (response.Status)
            {
                    try
                    {
                        _responseData = JsonConvert.DeserializeObject<ProfileData>(response.Message);

                        _responseData.ResponseStatus = true;
                    }
                    catch (JsonException exe)
                    {
                        _responseData.Error = exe.Message;
                    }
            }
            else
            {
                _responseData.Error = response.Message;
            }
            return _responseData;
        }

        /// <summary>
        /// Uploads an avatar string to /music/v2/account/avatar and returns the reply parsed as
        /// AvatarData.
        /// </summary>
        public async Task<AvatarData> postAvatar(string token, string uid, string avatar, CancellationTokenSource canceltoken)
        {
            AvatarData _avatarResponse = new AvatarData();

            JObject _reqObj = new JObject();

            // When no avatar is given, the built-in string literal is sent in its place, so the
            // avatar field is never empty in the request.
            if (String.IsNullOrEmpty(avatar))
            {
                avatar = "\\/9j\\/4AAQSkZJRgABAQAAAQABAAD\\/2wBDAAEBAQEBAQEBAQEBAQEBAQEBAQEBAQEBAQEBAQEBAQEB\\nAQEBAQEBAQEBAQEBAQEBAQEBAQEBAQEBAQEBAQEBAQH\\/2wBDAQEBAQEBAQEBAQEBAQEBAQEBAQEB\\nAQEBAQEBAQEBAQEBAQEBAQEBAQEBAQEBAQEBAQEBAQEBAQEBAQEBAQEBAQH\\/wAARCAC4ALgDASIA\\nAhEBAxEB\\/8QAHwAAAQUBAQEBAQEAAAAAAAAAAAECAwQFBgcICQoL\\/8QAtRAAAgEDAwIEAwUFBAQA\\nAAF9AQIDAAQRBRIhMUEGE1FhByJxFDKBkaEII0KxwRVS0fAkM2JyggkKFhcYGRolJicoKSo0NTY3\\nODk6Q0RFRkdISUpTVFVWV1hZWmNkZWZnaGlqc3R1dnd4eXqDhIWGh4iJipKTlJWWl5iZmqKjpKWm\\np6ipqrKztLW2t7i5usLDxMXGx8jJytLT1NXW19jZ2uHi4+Tl5ufo6erx8vP09fb3+Pn6\\/8QAHwEA\\nAwEBAQEBAQEBAQAAAAAAAAECAwQFBgcICQoL\\/8QAtREAAgECBAQDBAcFBAQAAQJ3AAECAxEEBSEx\\nBhJBUQdhcRMiMoEIFEKRobHBCSMzUvAVYnLRChYkNOEl8RcYGRomJygpKjU2Nzg5OkNERUZHSElK\\nU1RVVldYWVpjZGVmZ2hpanN0dXZ3eHl6goOEhYaHiImKkpOUlZaXmJmaoqOkpaanqKmqsrO0tba3\\nuLm6wsPExcbHyMnK0tPU1dbX2Nna4uPk5ebn6Onq8vP09fb3+Pn6\\/9oADAMBAAIRAxEAPwD+vPT\\/\\nAAN4HfT7J28F+E8taWrHb4a0RFy0WTtRLFURfRVAVRwoA5q3\\/wAIJ4G\\/6Evwr\\/4Tmjf\\/ACFW7pn\\/\\nACDbD\\/rys\\/8A0TV2gDlf+EE8Df8AQl+Ff\\/Cc0b\\/5Co\\/4QTwN\\/wBCX4V\\/8JzRv\\/kKuqooA5X\\/AIQT\\nwN\\/0JfhX\\/wAJzRv\\/AJCo\\/wCEE8Df9CX4V\\/8ACc0b\\/wCQq6qigDlf+EE8Df8AQl+Ff\\/Cc0b\\/5Co\\/4\\nQTwN\\/wBCX4V\\/8JzRv\\/kKuqooA5X\\/AIQTwN\\/0JfhX\\/wAJzRv\\/AJCo\\/wCEE8Df9CX4V\\/8ACc0b\\/wCQ\\nq6qigDlf+EE8Df8AQl+Ff\\/Cc0b\\/5Co\\/4QTwN\\/wBCX4V\\/8JzRv\\/kKuqooA5X\\/AIQTwN\\/0JfhX\\/wAJ\\nzRv\\/AJCo\\/wCEE8Df9CX4V\\/8ACc0b\\/wCQq6qigDlf+EE8Df8AQl+Ff\\/Cc0b\\/5Co\\/4QTwN\\/wBCX4V\\/\\n8JzRv\\/kKuqooA5X\\/AIQTwN\\/0JfhX\\/wAJzRv\\/AJCo\\/wCEE8Df9CX4V\\/8ACc0b\\/wCQq6qigDlf+EE8\\nDf8AQl+Ff\\/Cc0b\\/5Co\\/4QTwN\\/wBCX4V\\/8JzRv\\/kKuqooA5X\\/AIQTwN\\/0JfhX\\/wAJzRv\\/AJCo\\/wCE\\nE8Df9CX4V\\/8ACc0b\\/wCQq6qigDy\\/xp4J8EweC\\/F88fgzwl5kPhnXpY9\\/hjQpU3x6TqTrvimsHilT\\ncg3Ryo8brlZFZGZSV03jn\\/kRfGn\\/AGKviH\\/0z6pRQBu6Z\\/yDbD\\/rys\\/\\/AETV2qWmf8g2w\\/68rP8A\\n9E1doAKKKKACiiigAooooAKKKKACiiigAooooAKKKKACiiigAooooAKKKKAOV8c\\/8iL40\\/7FXxD\\/\\nAOmfVKKPHP8AyIvjT\\/sVfEP\\/AKZ9UooA3dM\\/5Bth\\/wBeVn\\/6Jq7VLTP+QbYf9eVn\\/wCiau0AFFFF\\nABRRRQAUUUUAFFFFABRRRQAUUUUAFFFFABRRRQAUUUUAFFFFAHK+Of8AkRfGn\\/Yq+If\\/AEz6pRR4\\n5\\/5EXxp\\/2KviH\\/0z6pRQBu6Z\\/wAg2w\\/68rP\\/ANE1dqlpn\\/INsP8Arys\\/\\/RNXaACiiigAooooAKKK\\n8++JXxL8MfCvw1P4i8SXJwS0GmaZblDqOsX+xmSzsomYDgAPc3MmLe1hJkmfJjRwDtb\\/AFCw0qyu\\ndS1S9tdPsLOMzXd9e3EVraW0SkgyT3E7pFEmRjc7gZKjJLAH5T8X\\/teeDNPvX0TwBoerfELWWcww\\nGwjls9KmmyQFtpjBc6hfkEMcWunGGXA8m6ZGElea6H4J+Kv7Ul5beLPiJqdz4Q+Gol83RPDmmmSK\\nTUrcPIY57G2nDJMWHDeI9UilaXLDSLIWb4j+y\\/BXw48D\\/DuwWw8IeHbDShsVJ7xIhNql7gDL32pz\\nmS8uixAbZJMYYzgQxxoNhAPlaLxx+2T4yLS6F4A0bwjZSBfKl1O0tLS4iUgkO6eItUkuJSw5JXTA\\no7ICHxP\\/AGX+3GuZf+Ek8KSZ\\/wCXbyPCIxj0b\\/hH06+9wfw619i6vrmh+H7X7br2saZo1pu2C61X\\nULSwty+Cdgmu5okZyFJCBi57Ank8JD8a\\/hBPdLZRfEnwg07Osag65YpEzsSqqLh5ltzkjGfNxnGT\\nk5IB82SfE\\/8Aa38ElpfFnwu0\\/wAUafCoMtxo9p587IjkPKJvDupX6QblxzPpmFGG8sEOK7\\/wJ+1l\\n8NvFVymleJEvPAetb\\/JeDXSjaT9oBVGhXV0Ea27B9wJ1O1sUGwguZGCV9PQTwXUMVxbTRXFvNGks\\nM8EiSwzROoaOWKWNmSSN1wyOrFWUghmHzHzb4g\\/B34efEy1li8T6BbPfshWDXrBI7LXrVsYR49Qi\\njL3Cpgbba+W5s\\/71sSMkA9KilinijngljmhmjSWGaJ1kilikUNHLHIjMrxyKQyOrFWUgqxB3GSvz\\n5c\\/Fr9krUI3e5n8e\\/CC8vY4iH8zz9GWSVlWNFeR\\/7C1BlP7rYz6DqkpCOsF\\/Ivl\\/cPhDxf4e8d+H\\nrDxP4Y1CPUNLv490ci\\/LNbzL8s1neQFi9reWzjZPbyfMpwys8TJKwB0tFFFABRRRQAUUUUAcr45\\/\\n5EXxp\\/2KviH\\/ANM+qUUeOf8AkRfGn\\/Yq+If\\/AEz6pRQBu6Z\\/yDbD\\/rys\\/wD0TV2qWmf8g2w\\/68rP\\n\\/wBE1doAKKKKACiiigDL1vWdM8O6PqevazdR2WmaTZXF\\/f3UpwsVtbRvJIQM5eRgm2KJMySyvHDG\\nrSsob4T+HXhnU\\/2nfiJqPxW8eW00fgDw9eCw8K+GZ2drS9eB\\/MjsnXmOa1gCxXfiGdcJqWoyxaeh\\nawgubWLsv2svEWqaxJ4H+C3h2TOp+OtVsrjUkVmz9hj1FLTSIbgKSRaT6j51\\/O5X92NLR923zc\\/V\\nfg\\/wtpXgjwvonhTRYhFp+iWENlCdqq87rue5vZwvBub65eW8un\\/juJpXzyaAOhREiRIokWOONVSO\\nNFCIiIAqIiKAqqqgBVHCjAAwMnzT4v8AxFt\\/hZ4A1rxbJCt1eQiOx0azfIjutZvTNHYpNh0b7NDs\\na8vFR1lNnbzrE3nMtem18P8A7cU8y+DfBFspf7PN4kvppQCfLM1vpcscG9c4LBLmfyz1AMgz3YA\\/\\nP3xZ4x8TeOdZute8U6vdatqNzIzmS4kPk26MTi3sbVSILG1jGFjtrZI4UUD5S25jzNFFAHtHw2+P\\nnxJ+FyW1homrrfeH4bgzSeG9WiS701lkcNOltKQL3TfNIL\\/6DcxRCdnnkgld5N364+AfGel\\/EPwf\\nofjDR8paaxaCZ7Z5FklsbyN3t77T53TAaWyuopYGfaokCCZVEboW\\/Cav1V\\/Yvlmk+Dt4krMUg8Y6\\n1Fbhs4WE2GizMqf7JnmmfjPzvIMk7sAH1NqOnWGr2F5pWqWdvf6ff28tpe2V1Ek1tdW0yOksM0Tg\\nq6OrsCCO4IO4Bq+Blj1H9kr4swIk15efB\\/x7OEYSvNMNFmEoRndj11HQg6SGXDS6r4fcoxm1GBnh\\n\\/QavMfjD8PrT4m\\/DzX\\/C8sUbX727X+gXDgbrTXrJLiTTpVc58tLhi1jdMPmNjd3SjLNQB6VFLFPF\\nHPBLHNDNGksM0TrJFLFIoaOWORGZXjkUhkdWKspBViDuMlfLn7Jfjq58U\\/DaTw3qsjHWfAV4ugTJ\\nNkXH9kMkj6MZ0ZtyG2WK60pEKjEenxbiZA5r6joAKKKKACiiigDlfHP\\/ACIvjT\\/sVfEP\\/pn1Sijx\\nz\\/yIvjT\\/ALFXxD\\/6Z9UooA3dM\\/5Bth\\/15Wf\\/AKJq7VLTP+QbYf8AXlZ\\/+iau0AFFFFABRRRQB8O+\\nHIz43\\/bQ8ValOBLaeANElhs85ZI5rawstGCfMSA4vtY1K5UDAWRSwBZS1fcVfE37P\\/zftEftGPLx\\nMus6mkY65g\\/4S3URnOcjKJCcdOfUYH2zQAV8iftoaZbXnwnsNQkuIobjSPFWmy20ckiI92t3a6nZ\\nXFvAjENNIqyR3TJHllgt5pSPLSQ19d18p\\/tc+Ade8afDzT7\\/AMPWs2oXXhXVZNUvNPgy082lTWdx\\nBeXNvAMm4msnS3maJcyfZGu5EDNGUYA\\/KOiiigAr9h\\/2XdGtdG+CHhH7PPDcvqo1DWbySCRJEW6v\\nNRuR5DFGYLNa28Vva3EbHfHPDLG4VwRX4+wQTXU8NtbRSTz3EscEEMSM8s00riOKKJFBZ5JHwqIo\\nLMxUAEkZ\\/ZP9nXwRrHw\\/+E2g6H4gia21e4mv9XvrF3DNYPqN3LLBZvgkJNFapbtdRAkRXj3EeWIL\\nEA9wooooA+HfhfGfBH7W\\/wAU\\/CcYEWn+KNPutZt4hlUa4uGsPEcBiUHaRAl\\/qkAGPlUMAR8wP3FX\\nxNqfy\\/txeHfK58zwpP8Aae2MeEdfC9+eEt8Z7Meu3dX2zQAUUUUAFFFFAHK+Of8AkRfGn\\/Yq+If\\/\\nAEz6pRR45\\/5EXxp\\/2KviH\\/0z6pRQBu6Z\\/wAg2w\\/68rP\\/ANE1dqlpn\\/INsP8Arys\\/\\/RNXaACiiigA\\nooooA+H\\/AANIfB37ZHxE0OcCKDxppN1eWOSAJ7me203xEJF6cj7Pq0ZHXerjJILH7gr4k\\/al0zUf\\nBni74b\\/HPQ7dpJfDupWuk64I\\/l823juZ7zTo5iCSsN9BLq2l3E7cKJ7OEuTJEK+x9E1nTvEWjaXr\\n2kXC3Wm6vY2uo2NwuMS2t3Cs0RYAnY4UgSxsd8Um6NwHVhQBqUx40ljeKRQ8ciNHIjDKujBlZWB6\\nhgzAj0YjnJNPooA\\/Ev4yfDbUPhb491jw7cQyDTJZ5b\\/w3esCY77Qriec2jK+eZrQD7DeqcMl3BKw\\nUwvDI\\/ldfaH7bl5bzfEPwvZRXEck1l4TU3MKOGe3a51fU5IhMoJMbyxRrKqthzGY5Cuxoyfi+gD6\\nP\\/Zf+Gl749+JWmarNbv\\/AMI94NurTXdWu2U+TJe28rz6LpiHo813ewLPLHyBY292XYOYQ36818Bf\\nsLXluLX4kacbiIXRn8NXiWpcCZrdU1qCS4SMnc0SSNGkrjIR5IUcguhr79oAKKK4n4jeNLH4eeB\\/\\nEfi+\\/ZNuk2Er2cDsB9t1SYvb6ZYqN24m7vWgicrkxwtLOw8uORqAPlXwNIfGX7ZPxB12ICSy8H6P\\nd6ZHKCCsdzZ22m+G3jB5y0tw+qOAD91WOeCG+4K+R\\/2QfCF9p3gvXfH+tq7az8QdXkv1uJh+\\/m0q\\nzmu1huXyNyG\\/1G51O66ATW\\/2ScFkMZr64oAKKKKACiiigDlfHP8AyIvjT\\/sVfEP\\/AKZ9Uoo8c\\/8A\\nIi+NP+xV8Q\\/+mfVKKAN3TP8AkG2H\\/XlZ\\/wDomrtUtM\\/5Bth\\/15Wf\\/omrtABRRRQAUUUUAc34v8K6\\nR438L614T1yHztN1qyktLjbjzYX3eba3kBIIW5sblIbu1dgVS4ijZlZdyn43+BXjjU\\/g34w1L9n\\/\\nAOJlwttAl+ZPBOtykx6fIb+aWSK1ilkIVdP152+16azsDa6s19pd0TdTIkX3ZXjXxm+DHh\\/4w+Hx\\nZ3jLp3iHTllfw\\/4gSIPLZyv8z2l2gw11pl0yJ9ot9wkicLc2zrMjCQA7Dxp8RfBHw8shfeMPEVho\\n6SKzW9tK7zajebQ+fsWm2yTXt0MxlWeKBokdlWWRScn4q+IX7a8ssdzp3wz0BrYndHH4j8RLE8qj\\nJBlstEhkkhVsDdDLf3Uq4KmbTt26MfIfxL8KfEHwl4nuLH4jJqcmsOieTqeo3dxqMeq2VuPs8FzY\\napNJJ9ttURFRBv8ANtgRb3EMM4kiXz2gDT1nWdW8Q6pfa3rmoXWqapqM7XF7f3krTXFxKeAXdicI\\nigRwxJiKGFY4YUSFI0XMoooA6Twn4u8R+BtdtPEfhbVLjStVtCQlxCVZJYWIMtrd28gaC8tJ9q+d\\na3MckL7UYp5iK9fevw+\\/bW0m6S3sPiVoMumXG1I5Nf0BZLvT5GACma60iSQ3top5d\\/sc18S20R2y\\nKWA\\/OaigD94vDXjPwn4x0ptb8MeINM1nTIwTPdWlyhFqQrMyX0UhSewkVELtFeRwyiP5ygQ7z8R+\\nNdavP2pfippvw78JXEo+Gng66XUvEmuQki31GSOSW3uL+CQqVYyxtNpXhtMMZWm1DWGD2Jfyvlj4\\nQfDf4jfEXVbzTPBUuoaZpl1ENN8Ua6lzdWekW+lXLZntNReGSMal58a700ZTLLdcGSNLZZblf1o+\\nGfw08NfCrwxb+GvDsJPKz6pqk6p9v1jUSoWS9vHUYHACW1shMNrAEhj3MJJmAO10\\/T7LSdPsdK02\\n2js9P060trCxtIQVhtrO0hSC2t4gSSI4Yo0RASTtAySctVyiigAooooAKKKKAOV8c\\/8AIi+NP+xV\\n8Q\\/+mfVKKPHP\\/Ii+NP8AsVfEP\\/pn1SigDd0z\\/kG2H\\/XlZ\\/8AomrtUtM\\/5Bth\\/wBeVn\\/6Jq7QAUUU\\nUAFFFFABRRRQBzfinwh4Y8b6RNofivRrLWtOm58m7iy8Mg3bbizuUK3FlcrnC3FrLHOq5USBWcH4\\nh8d\\/sSB5Li9+HHidI0Ys8eheJlkKx858u31qzhkdlxkRJdaeXA2CW8di8lfoFRQB+NWtfs1\\/G7RJ\\nJFl8C3+oRx4xPotxYarHKDnBjjs7mS5PTJV7dXHGVBPPLD4M\\/F5nMY+GXjjcMcnwvrKp6cStZiM+\\n+HOO+etft9RQB+O2hfsv\\/G7XZFX\\/AIQ99HhYKTda7f2GnxoGYrlrczzXxK43MqWjOFx8pJwfqL4f\\n\\/sU6Hp0kN\\/8AEbxA+vSptc6Foiz2Ol7xtJS51OTZqF5FneCtvDp7keUfNZQ619z0UAZejaJo\\/hzT\\nLXRtB0yy0nTLONYraxsLeO2tolAAyI41AaR8bpZX3SyuWklkeRmY6lFFABRRRQAUUUUAFFFFAHK+\\nOf8AkRfGn\\/Yq+If\\/AEz6pRR45\\/5EXxp\\/2KviH\\/0z6pRQBu6Z\\/wAg2w\\/68rP\\/ANE1dqlpn\\/INsP8A\\nrys\\/\\/RNXaACiiigAooooAKKKKACiiigAooooAKKKKACiiigAooooAKKKKACiiigDlfHP\\/Ii+NP8A\\nsVfEP\\/pn1Sijxz\\/yIvjT\\/sVfEP8A6Z9UooA3dM\\/5Bth\\/15Wf\\/omrtUtM\\/wCQbYf9eVn\\/AOiau0AF\\nFFFABRRRQAUUUUAFFFFABRRRQAUUUUAFFFFABRRRQAUUUUAFFFFAHK+Of+RF8af9ir4h\\/wDTPqlF\\nHjn\\/AJEXxp\\/2KviH\\/wBM+qUUAVNP8ceB00+yRvGnhMlbS1UlfEuiOpKxYO10v2R19GVirDlWYVb\\/\\nAOE78Df9Dp4V\\/wDCj0b\\/AOTqKKAD\\/hO\\/A3\\/Q6eFf\\/Cj0b\\/5Oo\\/4TvwN\\/0OnhX\\/wo9G\\/+TqKKAD\\/h\\nO\\/A3\\/Q6eFf8Awo9G\\/wDk6j\\/hO\\/A3\\/Q6eFf8Awo9G\\/wDk6iigA\\/4TvwN\\/0OnhX\\/wo9G\\/+TqP+E78D\\nf9Dp4V\\/8KPRv\\/k6iigA\\/4TvwN\\/0OnhX\\/AMKPRv8A5Oo\\/4TvwN\\/0OnhX\\/AMKPRv8A5OoooAP+E78D\\nf9Dp4V\\/8KPRv\\/k6j\\/hO\\/A3\\/Q6eFf\\/Cj0b\\/5OoooAP+E78Df9Dp4V\\/wDCj0b\\/AOTqP+E78Df9Dp4V\\n\\/wDCj0b\\/AOTqKKAD\\/hO\\/A3\\/Q6eFf\\/Cj0b\\/5Oo\\/4TvwN\\/0OnhX\\/wo9G\\/+TqKKAD\\/hO\\/A3\\/Q6eFf8A\\nwo9G\\/wDk6j\\/hO\\/A3\\/Q6eFf8Awo9G\\/wDk6iigA\\/4TvwN\\/0OnhX\\/wo9G\\/+TqP+E78Df9Dp4V\\/8KPRv\\n\\/k6iigA\\/4TvwN\\/0OnhX\\/AMKPRv8A5Oo\\/4TvwN\\/0OnhX\\/AMKPRv8A5OoooA5nxp428Ez+C\\/F8EfjT\\nwn5k3hnXoo9\\/ibQok3vpOpIu+WXUEjiXcw3SSOsaLlncIrPRRRQB\\/9k=\\n";
            }


            // The value goes into the body as-is; no encoding or validation is applied here.
            _reqObj.Add("avatar", JToken.FromObject(avatar));

            var response = await PostRequestHelper.postRespDataWithSignature("/music/v2/account/avatar", token, uid, _reqObj, canceltoken);

            if (response.Status)
            {
                try
                {
                    // On success the placeholder is replaced by the server's AvatarData, and
                    // ResponseStatus is set on that new object.
                    _avatarResponse = JsonConvert.DeserializeObject<AvatarData>(response.Message);

                    _avatarResponse.ResponseStatus = true;
                }
                catch (JsonException exe)
                {
                    _avatarResponse.Error = exe.Message;
                }
            }
            else
            {
                _avatarResponse.Error = response.Message;
            }
            return _avatarResponse;
        }

        /// <summary>
        /// Posts only the phone number to /music/v2/account/otp, with empty token and uid, and
        /// returns the reply as ProfileData.
        /// </summary>
        public async Task<ProfileData> postotp(string msisdn, CancellationTokenSource canceltoken)
        {
            ProfileData _responseData = new ProfileData();

            JObject _reqObj = new JObject();

            // There is no empty check here, unlike postProfile, so an empty number is still sent
            // as the msisdn field.
            _reqObj.Add("msisdn", JToken.FromObject(msisdn));

            var response = await PostRequestHelper.postRespDataWithSignature("/music/v2/account/otp", "", "", _reqObj, canceltoken);

            if (response.Status)
            {
                    try
                    {
                        _responseData = JsonConvert.DeserializeObject<ProfileData>(response.Message);

                        _responseData.ResponseStatus = true;
                        // After a successful parse, Msisdn is overwritten with the number that was
                        // sent, so the result carries it whatever the body contained.
                        _responseData.Msisdn = msisdn;
                    }
                    catch (JsonException exe)
                    {
                        _responseData.Error = exe.Message;
                    }
            }
            else
            {
                _responseData.Error = response.Message;
            }
            return _responseData;
        }

        /// <summary>
        /// Uses the same request shape and result handling as postotp, but sends to
        /// /music/v2/account/requestOtpCall.
        /// </summary>
        public async Task<ProfileData> postRequestOtpCall(string msisdn, CancellationTokenSource canceltoken)
        {
            ProfileData _responseData = new ProfileData();

            JObject _reqObj = new JObject();

            _reqObj.Add("msisdn", JToken.FromObject(msisdn));

            var response = await PostRequestHelper.postRespDataWithSignature("/music/v2/account/requestOtpCall", "", "", _reqObj, canceltoken);

            if (response.Status)
            {
                    try
                    {
                        _responseData = JsonConvert.DeserializeObject<ProfileData>(response.Message);

                        _responseData.ResponseStatus = true;
                        _responseData.Msisdn = msisdn;
                    }
                    catch (JsonException exe)
                    {
                        _responseData.Error = exe.Message;
                    }
            }
            else
            {
                _responseData.Error = response.Message;
            }
            return _responseData;
        }

        /// <summary>
        /// Posts to the same /music/v2/account endpoint as postAccount, with empty token and uid
        /// and with the same device fields minus otp, msisdn and carrier.
        /// </summary>
        public async Task<ProfileData> postAccountGuest(string userLang, string url, CancellationTokenSource canceltoken)
        {
            ProfileData _responseData = new ProfileData();

            if (String.IsNullOrEmpty(userLang))
            {
                userLang = "en";
            }

            JObject _reqObj = new JObject();
            _reqObj.Add("appversion", JToken.FromObject(String.IsNullOrEmpty(ApiUtility.appVersion) ? "0.0.0.0" : ApiUtility.appVersion));
            _reqObj.Add("osystem", JToken.FromObject(ApiUtility.GetDeviceDetail().OperatingSystem));
            _reqObj.Add("osversion", JToken.FromObject("8.1"));
            _reqObj.Add("deviceid", JToken.FromObject(ApiUtility.DeviceID));
            _reqObj.Add("devicetype", JToken.FromObject(ApiUtility.GetDeviceDetail().SystemManufacturer));
            _reqObj.Add("deviceversion", JToken.FromObject(ApiUtility.GetDeviceDetail().SystemProductName));
            _reqObj.Add("buildNumber", JToken.FromObject(String.IsNullOrEmpty(ApiUtility.buildVersion) ? "0" : ApiUtility.buildVersion));
            // The url argument fills devicekey here, and resolution comes from
            // ApiUtility.resolution rather than from a parameter.
            _reqObj.Add("devicekey", JToken.FromObject(url));
            _reqObj.Add("operator", JToken.FromObject(String.IsNullOrEmpty(ApiUtility.operators) ? "" : ApiUtility.operators));
            _reqObj.Add("resolution", JToken.FromObject(ApiUtility.resolution));

            var response = await PostRequestHelper.postRespDataWithSignature("/music/v2/account?lang=" + (userLang == "" ? "en" : userLang), "", "", _reqObj, canceltoken);

            if (response.Status)
            {
                    try
                    {
                        _responseData = JsonConvert.DeserializeObject<ProfileData>(response.Message);
                        // When the reply has no selected content languages, a one-element list
                        // holding an empty string is put in place, so SelectedContentLangs is not
                        // null after a successful parse.
                        if(_responseData.SelectedContentLangs == null)
                        {
                            _responseData.SelectedContentLangs = new List<string> { "" };
                        }
                        
                        _responseData.ResponseStatus = true;
                    }
                    catch (JsonException exe)
                    {
                        _responseData.Error = exe.Message;
                    }
            }
            else
            {
                _responseData.Error = response.Message;
            }
            return _responseData;
        }

        /// <summary>
        /// Fetches /music/v2/config with the caller's token and uid; for example, a null userLang
        /// gives "/music/v2/config?lang=en".
        /// </summary>
        public async Task<ConfigData> getConfig(string token, string uid, string userLang, CancellationTokenSource canceltoken)
        {
            ConfigData _responseData = new ConfigData();

            if (String.IsNullOrEmpty(userLang))
            {
                userLang = "en";
            }

            var response = await GetRequestHelper.getRespDataWithSignature("/music/v2/config?lang=" + userLang, token, uid, canceltoken);

            if (response.Status)
            {
                    try
                    {
                        _responseData = JsonConvert.DeserializeObject<ConfigData>(response.Message);

                        _responseData.ResponseStatus = true;
                    }
                    catch (JsonException exe)
                    {
                        _responseData.Error = exe.Message;
                    }
            }
            else
            {
                _responseData.Error = response.Message;
            }
            return _responseData;
        }

        /// <summary>
        /// Fetches the featured list and fills FullJson for each item and for each of its direct
        /// children.
        /// </summary>
        public async Task<FeatureData> getFeatured(string token, string uid, string userLang, string contentLang, CancellationTokenSource canceltoken)
        {
            FeatureData _responseData = new FeatureData();

            if (String.IsNullOrEmpty(userLang))
            {
                userLang = "en";
            }

            // The path always has lang, and contentLang is appended only when it is non-empty;
            // "en" and "hi" give "/music/v2/featured?lang=en&contentLang=hi".
            String serviceUrl = "/music/v2/featured?lang=" + userLang;

            if (!String.IsNullOrEmpty(contentLang))
            {
                serviceUrl += "&contentLang=" + contentLang;
            }

            var response = await GetRequestHelper.getRespDataWithSignature(serviceUrl, token, uid, canceltoken);

            if (response.Status)
            {
                    try
                    {
                        // The ?? keeps the placeholder when the body deserializes to null (such as
                        // a body that reads null), so the writes below have an object.
                        _responseData = JsonConvert.DeserializeObject<FeatureData>(response.Message) ?? _responseData;

                        // Unlike the content methods, nothing sets the top-level FullJson here;
                        // only the items receive one.
                        _responseData.ResponseStatus = true;
                        if(_responseData.Items != null)
                        {
                            // Ignoring nulls leaves absent properties out of each FullJson string
                            // instead of writing them as null.
                            JsonSerializerSettings jsonSetting = new JsonSerializerSettings
                            {
                                NullValueHandling = NullValueHandling.Ignore
                            };
                            foreach(ItemData itemData in _responseData.Items)
                            {
                                // Each item's FullJson is its own re-serialization rather than a
                                // slice of the original body, and only these two levels are
                                // processed.
                                itemData.FullJson = JsonConvert.SerializeObject(itemData, jsonSetting);
                                if(itemData.Items != null)
                                {

                                    foreach (ItemData item in itemData.Items)
                                    {
                                        item.FullJson = JsonConvert.SerializeObject(item, jsonSetting);

                                    }
                                }
                            }
                        }
                    }
                    catch (JsonException exe)
                    {
                        _responseData.Error = exe.Message;
                    }
            }
            else
            {
                _responseData.Error = response.Message;
            }
            return _responseData;
        }

        /// <summary>
        /// Sends only devicekey to /music/v2/account/profile; unlike postProfile, it adds no
        /// contentLang array and no other field.
        /// </summary>
        public async Task<ProfileData> postProfileUpdatePushNotificationUrl(string token, string uid, string devicekey, CancellationTokenSource canceltoken)
        {
            ProfileData _responseData = new ProfileData();

            JObject _reqObj = new JObject();
            _reqObj.Add("devicekey", JToken.FromObject(devicekey));

            var response = await PostRequestHelper.postRespDataWithSignature("/music/v2/account/profile", token, uid, _reqObj, canceltoken);

            if (response.Status)
            {
                    try
                    {
                        _responseData = JsonConvert.DeserializeObject<ProfileData>(response.Message);

                        _responseData.ResponseStatus = true;
                    }
                    catch (JsonException exe)
                    {
                        _responseData.Error = exe.Message;
                    }
            }
            else
            {
                _responseData.Error = response.Message;
            }
            return _responseData;
        }

        /// <summary>
        /// Requests one page of children for the item given by id and type. The offset is page *
        /// count, and when a known totalCount has already been reached no request is made.
        /// </summary>
        public async Task<ItemData> getContent(string token, string uid, string userLang, int count, int page, int totalCount, string type, string id, CancellationTokenSource canceltoken)
        {
            ItemData _responseData = new ItemData();

            // For example, page 2 and count 20 give offset 40, and page 0 starts at 0; the product
            // is int arithmetic, which wraps in the default unchecked context.
            int added_count = (page  * count);

            // The loop body runs at most once, because every path ends in break; it works as a
            // block that can be left early, not as a retry or paging loop.
            for (;;)
            {

                // A totalCount of 0 means no known total, so the request always goes out; with
                // totalCount 40 and offset 40, 40 <= 40 stops here and returns no items with
                // ResponseStatus true.
                if (totalCount != 0 && totalCount <= (added_count))
                {
                    _responseData.ResponseStatus = true;
                    break;

                }

                // This defaulting sits inside the loop but runs once, since the loop makes a
                // single pass.
                if (String.IsNullOrEmpty(userLang))
                {
                    userLang = "en";
                }

                // The values are concatenated as given, for example
                // "/music/v2/content?lang=en&id=7&type=album&count=20&offset=40".
                var response = await GetRequestHelper.getRespDataWithSignature("/music/v2/content?lang=" + userLang + "&id=" + id + "&type=" + type + "&count=" + count + "&offset=" + (added_count), token, uid, canceltoken);

                if (response.Status)
                {
                        try
                        {
                            _responseData = JsonConvert.DeserializeObject<ItemData>(response.Message) ?? _responseData;
                            // The parent's FullJson is the raw response text, while the children
                            // below get re-serialized JSON.
                            _responseData.FullJson = response.Message;
                            _responseData.ResponseStatus = true;
                            if (_responseData.Items != null)
                            {
                                JsonSerializerSettings jsonSetting = new JsonSerializerSettings
                                {
                                    NullValueHandling = NullValueHandling.Ignore
                                };
                                foreach (ItemData itemData in _responseData.Items)
                                {
                                    itemData.FullJson = JsonConvert.SerializeObject(itemData, jsonSetting);
                                    // PageKey joins id and type with a dash, so id "7" and type
                                    // "album" give "7-album"; it is written on both child levels.
                                    itemData.PageKey = id + "-" + type;
                                    if (itemData.Items != null)
                                    {

                                        foreach (ItemData item in itemData.Items)
                                        {
                                            // These settings match jsonSetting above but are built
                                            // again for every grandchild.
                                            JsonSerializerSettings jsonSetting2 = new JsonSerializerSettings
                                            {
                                                NullValueHandling = NullValueHandling.Ignore
                                            };
                                            item.FullJson = JsonConvert.SerializeObject(item, jsonSetting2);
                                            item.PageKey = id + "-" + type;
                                        }
                                    }
                                }
                            }

                            break;
                        }
                        catch (JsonException exe)
                        {
                            _responseData.Error = exe.Message;
                        }
                }
                else
                {
                    _responseData.Error = response.Message;
                }

                // Reached only after a parse error or a failed call, since success already left
                // through the break inside try; both cases still end after one attempt.
                break;


            }
            return _responseData;


        }

        /// <summary>
        /// Fetches a slice given directly by offset (phonecount) and count (needcount), with no
        /// totalCount check; phonecount 30 and needcount 20 give "&amp;count=20&amp;offset=30".
        /// </summary>
        public async Task<ItemData> getContent(string token, string uid, string userLang, int phonecount, int needcount, string type, string id, CancellationTokenSource canceltoken)
        {

            ItemData _responseData = new ItemData();
            if (String.IsNullOrEmpty(userLang))
            {
                userLang = "en";
            }

            var response = await GetRequestHelper.getRespDataWithSignature("/music/v2/content?lang=" + userLang + "&id=" + id + "&type=" + type + "&count=" + needcount + "&offset=" + phonecount, token, uid, canceltoken);

            if (response.Status)
            {
                    try
                    {
                        _responseData = JsonConvert.DeserializeObject<ItemData>(response.Message) ?? _responseData;
                        // As in the paged overload, the parent keeps the raw body as FullJson, and
                        // the children on both levels get PageKey "id-type".
                        _responseData.FullJson = response.Message;
                        _responseData.ResponseStatus = true;
                        if (_responseData.Items != null)
                        {
                            JsonSerializerSettings jsonSetting = new JsonSerializerSettings
                            {
                                NullValueHandling = NullValueHandling.Ignore
                            };
                            foreach (ItemData itemData in _responseData.Items)
                            {
                                itemData.FullJson = JsonConvert.SerializeObject(itemData, jsonSetting);
                                itemData.PageKey = id + "-" + type;
                                if (itemData.Items != null)
                                {

                                    foreach (ItemData item in itemData.Items)
                                    {
                                        JsonSerializerSettings jsonSetting2 = new JsonSerializerSettings
                                        {
                                            NullValueHandling = NullValueHandling.Ignore
                                        };
                                        item.FullJson = JsonConvert.SerializeObject(item, jsonSetting2);
                                        item.PageKey = id + "-" + type;
                                    }
                                }
                            }
                        }


                    }
                    catch (JsonException exe)
                    {
                        _responseData.Error = exe.Message;
                    }
            }
            else
            {
                _responseData.Error = response.Message;
            }


            return _responseData;


        }

        /// <summary>
        /// Requests the item with count=0 and offset=0, then fills FullJson for the result and two
        /// child levels; unlike getContent, it sets no PageKey.
        /// </summary>
        public async Task<ItemData> getContentInfo(string token, string uid, string userLang, string type, string id, CancellationTokenSource canceltoken)
        {
            ItemData _responseData = new ItemData();

            if (String.IsNullOrEmpty(userLang))
            {
                userLang = "en";
            }

            var response = await GetRequestHelper.getRespDataWithSignature("/music/v2/content?lang=" + userLang + "&id=" + id + "&type=" + type + "&count=0&offset=0", token, uid, canceltoken);

            if (response.Status)
            {
                    try
                    {
                        _responseData = JsonConvert.DeserializeObject<ItemData>(response.Message) ?? _responseData;
                        // Here too the top-level FullJson is the raw response text, and the
                        // children are re-serialized with nulls left out.
                        _responseData.FullJson = response.Message;
                        _responseData.ResponseStatus = true;
                        if (_responseData.Items != null)
                        {
                            JsonSerializerSettings jsonSetting = new JsonSerializerSettings
                            {
                                NullValueHandling = NullValueHandling.Ignore
                            };
                            foreach (ItemData itemData in _responseData.Items)
                            {
                                itemData.FullJson = JsonConvert.SerializeObject(itemData, jsonSetting);
                                if (itemData.Items != null)
                                {

                                    foreach (ItemData item in itemData.Items)
                                    {
                                        item.FullJson = JsonConvert.SerializeObject(item, jsonSetting);
                                    }
                                }
                            }

                        }
                    }
                    catch (JsonException exe)
                    {
                        _responseData.Error = exe.Message;
                    }
            }
            else
            {
                _responseData.Error = response.Message;
            }


            return _responseData;
        }



        /// <summary>
        /// Uses the same single-attempt paging as the paged getContent, against /music/v2/radios;
        /// detailed is passed through as a query value without any check.
        /// </summary>
        public async Task<ItemData> getRadios(string token, string uid, string userLang, int count, int page, int totalCount, string detailed, CancellationTokenSource canceltoken)
        {
            ItemData _responseData = new ItemData();

            // For example, page 1 and count 10 give offset 10; with a totalCount of 10, the check
            // below returns success without calling the server.
            int added_count = (page  * count);
            for (;;)
            {


                if (totalCount != 0 && totalCount <= (added_count))
                {
                    _responseData.ResponseStatus = true;
                    break;

                }

                if (String.IsNullOrEmpty(userLang))
                {
                    userLang = "en";
                }


                // No id or type is sent, unlike content requests, and the children receive
                // FullJson but no PageKey.
                var response = await GetRequestHelper.getRespDataWithSignature("/music/v2/radios?lang=" + userLang + "&count=" + count + "&offset=" + added_count + "&detailed=" + detailed, token, uid, canceltoken);

                if (response.Status)
                {
                        try
                        {
                            _responseData = JsonConvert.DeserializeObject<ItemData>(response.Message) ?? _responseData;
                            _responseData.FullJson = response.Message;
                            _responseData.ResponseStatus = true;
                            if (_responseData.Items != null)
                            {
                                JsonSerializerSettings jsonSetting = new JsonSerializerSettings
                                {
                                    NullValueHandling = NullValueHandling.Ignore
                                };
                                foreach (ItemData itemData in _responseData.Items)
                                {
                                    itemData.FullJson = JsonConvert.SerializeObject(itemData, jsonSetting);
                                    if (itemData.Items != null)
                                {

                                    foreach (ItemData item in itemData.Items)
                                    {
                                        item.FullJson = JsonConvert.SerializeObject(item, jsonSetting);

                                    }
                                }
                            }
                        }

                        break;
                        }
                        catch (JsonException exe)
                        {
                            _responseData.Error = exe.Message;
                        }
                }
                else
                {
                    _responseData.Error = response.Message;
                }

                // Reached after a parse error or a failed call; the result then carries Error, and
                // ResponseStatus keeps its default value.
                break;


            }
            return _responseData;
        }

        /// <summary>
        /// Runs a paged fetch of /music/v2/trendingartists with the same offset and totalCount
        /// rules as getRadios, but without the detailed flag.
        /// </summary>
        public async Task<ItemData> getTrendingArtists(string token, string uid, string userLang, int count, int page, int totalCount, CancellationTokenSource canceltoken)
        {
            ItemData _responseData = new ItemData();

            int added_count = (page  * count);

            for (;;)
            {


                // For example, page 3 and count 25 give offset 75, and a totalCount of 60 stops
                // here because 60 <= 75.
                if (totalCount != 0 && totalCount <= (added_count))
                {

                    _responseData.ResponseStatus = true;
                    break;

                }

                if (String.IsNullOrEmpty(userLang))
                {
                    userLang = "en";
                }


                var response = await GetRequestHelper.getRespDataWithSignature("/music/v2/trendingartists?lang=" + userLang + "&count=" + count + "&offset=" + added_count, token, uid, canceltoken);

                if (response.Status)
                {
                        try
                        {
                            _responseData = JsonConvert.DeserializeObject<ItemData>(response.Message) ?? _responseData;
                            // The raw body becomes the parent's FullJson; the children are
                            // re-serialized with nulls ignored and get no PageKey.
                            _responseData.FullJson = response.Message;
                            _responseData.ResponseStatus = true;
                            if (_responseData.Items != null)
                            {
                                JsonSerializerSettings jsonSetting = new JsonSerializerSettings
                                {
                                    NullValueHandling = NullValueHandling.Ignore
                                };
                                foreach (ItemData itemData in _responseData.Items)
                                {
                                    itemData.FullJson = JsonConvert.SerializeObject(itemData, jsonSetting);
                                    if (itemData.Items != null)
                                {

                                    foreach (ItemData item in itemData.Items)
                                    {
                                        item.FullJson = JsonConvert.SerializeObject(item, jsonSetting);

                                    }
                                }
                            }
                        }

                        break;
                        }
                        catch (JsonException exe)
                        {
                            _responseData.Error = exe.Message;
                        }
                }
                else
                {
                    _responseData.Error = response.Message;
                }

                break;


            }
            return _responseData;
        }

        /// <summary>
        /// Runs a paged fetch of /music/v2/moods with the same offset, totalCount and FullJson
        /// handling as getTrendingArtists.
        /// </summary>
        public async Task<ItemData> getMoods(string token, string uid, string userLang, int count, int page, int totalCount, CancellationTokenSource canceltoken)
        {
            ItemData _responseData = new ItemData();

            int added_count = (page  * count);

            for (;;)
            {

                // A zero totalCount turns this check off; otherwise, reaching or passing it
                // returns a successful result with no items and makes no request.
                if (totalCount != 0 && totalCount <= (added_count))
                {

                    _responseData.ResponseStatus = true;
                    break;

                }

                if (String.IsNullOrEmpty(userLang))
                {
                    userLang = "en";
                }


                var response = await GetRequestHelper.getRespDataWithSignature("/music/v2/moods?lang=" + userLang + "&count=" + count + "&offset=" + (added_count), token, uid, canceltoken);

                if (response.Status)
                {
                        try
                        {
                            _responseData = JsonConvert.DeserializeObject<ItemData>(response.Message) ?? _responseData;
                            _responseData.FullJson = response.Message;
                            _responseData.ResponseStatus = true;
                            if (_responseData.Items != null)
                            {
                                JsonSerializerSettings jsonSetting = new JsonSerializerSettings
                                {
                                    NullValueHandling = NullValueHandling.Ignore
                                };
                                foreach (ItemData itemData in _responseData.Items)
                                {
                                    itemData.FullJson = JsonConvert.SerializeObject(itemData, jsonSetting);
                                    if (itemData.Items != null)
                                {

                                    foreach (ItemData item in itemData.Items)
                                    {
                                        item.FullJson = JsonConvert.SerializeObject(item, jsonSetting);

                                    }
                                }
                            }
                        }

                        break;
                        }
                        catch (JsonException exe)
                        {
                            _responseData.Error = exe.Message;
                        }
                }
                else
                {
                    _responseData.Error = response.Message;
                }

                break;


            }
            return _responseData;
        }

        /// <summary>
        /// Reads /music/v2/account/musicsubscriptionstatus for the given token and uid and returns
        /// it as SubscriptionData.
        /// </summary>
        public async Task<SubscriptionData> getMusicSubscriptionStatus(string token, string uid, CancellationTokenSource canceltoken)
        {
            SubscriptionData _responseData = new SubscriptionData();


            var response = await GetRequestHelper.getRespDataWithSignature("/music/v2/account/musicsubscriptionstatus", token, uid, canceltoken);

            if (response.Status)
            {
                    try
                    {
                        _responseData = JsonConvert.DeserializeObject<SubscriptionData>(response.Message);

                        // As in the other methods, true is set only after the body has been
                        // parsed.
                        _responseData.ResponseStatus = true;
                    }
                    catch (JsonException exe)
                    {
                        _responseData.Error = exe.Message;
                    }
            }
            else
            {
                _responseData.Error = response.Message;
            }
            return _responseData;
        }

        /// <summary>
        /// Takes the whole request path from the caller instead of a fixed endpoint and sends it
        /// through the same signing GET helper; the reply is parsed as SubscriptionStatusData.
        /// </summary>
        public async Task<SubscriptionStatusData> getSubscriptionStatus(string token, string uid, string url, CancellationTokenSource canceltoken)
        {
            SubscriptionStatusData _responseData = new SubscriptionStatusData();


            // The url is used unchanged, so any query string must already be part of it, and no
            // language default is added.
            var response = await GetRequestHelper.getRespDataWithSignature(url, token, uid, canceltoken);

            if (response.Status)
            {
                    try
                    {
                        _responseData = JsonConvert.DeserializeObject<SubscriptionStatusData>(response.Message);

                        _responseData.ResponseStatus = true;
                    }
                    catch (JsonException exe)
                    {
                        _responseData.Error = exe.Message;
                    }
            }
            else
            {
                _responseData.Error = response.Message;
            }
            return _responseData;
        }
    }
}

/*
 * Sends a JSON POST to the API and folds the outcome into a Response. Each call builds its own
 * HttpClient with the base address, user agent and device and network headers read from
 * ApiUtility. It adds an HMAC-SHA1 signature header when a token and user id are given, checks
 * that a network is up, then posts under a wait bounded by ApiUtility.SOCKET_TIMEOUT. Status codes
 * and exceptions are mapped to localized texts from ResourcesStrings. The two methods differ only
 * in taking the body as a JObject or as a ready string.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Windows.Security.Cryptography;
using Windows.Security.Cryptography.Core;
using Windows.Storage.Streams;
using JalleVik.Api.MethodClass;

namespace JalleVik.Api.ApiHelper
{
    public class PostRequestHelper
    {
        /// <summary>
        /// Status becomes true only for a 2xx reply, with the body as Message. Non-2xx replies and
        /// earlier failures keep it false, and exceptions are caught rather than thrown. The url is
        /// relative to ApiUtility.m_base_url and is signed exactly as passed.
        /// </summary>
        public static async Task<Response> postRespDataWithSignature(string url, string token, string uid, JObject jsonReqData, CancellationTokenSource cancelSource)
        {
            Response resObj = new Response();
            resObj.Message = "";
            resObj.Status = false;

            // A fresh client per call keeps the headers added below out of other requests. The
            // client is disposed on every path, the early return included.
            using (HttpClient client = new HttpClient())
            {
                try
                {
                    HttpContent content_json;
                    
                    client.BaseAddress = new Uri(ApiUtility.m_base_url);
                    client.DefaultRequestHeaders.Add("User-Agent", string.IsNullOrEmpty(ApiUtility.userAgent) ? "Win Phone Test Case" : ApiUtility.userAgent);
                    // Slash-separated device ID, operating system, the fixed text 8.1, build
                    // version and app version.
                    string deviceInfo = ApiUtility.DeviceID + "/" + ApiUtility.GetDeviceDetail().OperatingSystem + "/8.1/" + ApiUtility.buildVersion + "/" + ApiUtility.appVersion;
                    client.DefaultRequestHeaders.Add("x-bsy-did", deviceInfo);
                    client.DefaultRequestHeaders.Add("x-bsy-cid", DataEnc.CalculateHashForString(ApiUtility.DeviceID));
                    client.DefaultRequestHeaders.Add("x-bsy-net", DataEnc.NetworkPhoneType(ApiUtility.network_type).ToString());
                    // The x-bsy-snet header is added only on Wi-Fi, so other networks send
                    // x-bsy-net alone.
                    if (ApiUtility.network_type == NetworkType.WiFi)
                        client.DefaultRequestHeaders.Add("x-bsy-snet", DataEnc.NetworkType(ApiUtility.network_signal_type).ToString());

                    // Both token and uid must be non-empty; otherwise the request goes out without
                    // x-bsy-utkn.
                    if (!string.IsNullOrEmpty(token) && !string.IsNullOrEmpty(uid))
                    {
                        MacAlgorithmProvider hashObj = MacAlgorithmProvider.OpenAlgorithm(MacAlgorithmNames.HmacSha1);
                        // The signed text is "POST", the url as passed and the body text joined
                        // with nothing between, and the token is the HMAC key. For example, url
                        // /music/v2/stats with an empty JObject signs "POST/music/v2/stats{}". The
                        // body's ToString() output is both signed and sent, so any change to its
                        // formatting changes the signature.
                        IBuffer hashKeyMaterial1 = CryptographicBuffer.ConvertStringToBinary("POST" + url + jsonReqData.ToString(), BinaryStringEncoding.Utf8);
                        IBuffer hashKeyMaterial2 = CryptographicBuffer.ConvertStringToBinary(token, BinaryStringEncoding.Utf8);
                        string signData = CryptographicBuffer.EncodeToBase64String(CryptographicEngine.Sign(hashObj.CreateKey(hashKeyMaterial2), hashKeyMaterial1));
                        client.DefaultRequestHeaders.Add("x-bsy-utkn", uid + ":" + signData);
                    }

                    // Client-level limit of 30 seconds. The SOCKET_TIMEOUT wait below can end the
                    // call sooner, and either timeout ends as the no-internet message.
                    client.Timeout = new TimeSpan(0, 0, 30);
                    content_json = new StringContent(jsonReqData.ToString(), System.Text.Encoding.UTF8, "application/json");

                    // Checked after the headers are built but before any send, so no request is
                    // made when the device reports no network.
                    if (!NetworkInterface.GetIsNetworkAvailable())
                    {
                        resObj.Status = false;
                        resObj.Message = new ResourcesStrings().Resource("no_internet_msg");
                        return resObj;
                    }
                    // Task.Run keeps the blocking WaitAny off the caller's thread.
                    // ConfigureAwait(false) means the code after the await need not resume on the
                    // caller's context.
                    var response_task = Task.Run(() =>
                    {
                        Task<HttpResponseMessage> httpTask = client.PostAsync(url, content_json, cancelSource.Token);
                        // WaitAny returns -1 when SOCKET_TIMEOUT milliseconds pass first.
                        // Cancelling then also cancels the caller's CancellationTokenSource, so
                        // anything else using that source sees it as cancelled.
                        if (Task.WaitAny(new Task[] { httpTask}, ApiUtility.SOCKET_TIMEOUT) < 0)
                        {
                            cancelSource.Cancel();
                            // Thrown as a cancellation, which the catch shows as no internet.
                            throw new OperationCanceledException(new ResourcesStrings().Resource("no_internet_msg"));
                        }
                        // Rethrows the post's own exception unwrapped. For example, a
                        // TaskCanceledException raised when the caller cancels is handled by the
                        // catch as an OperationCanceledException.
                        var taskresp = httpTask.GetAwaiter().GetResult();
                        return taskresp;
                    }).ConfigureAwait(continueOnCapturedContext:false);

                    var response = await response_task;

                    // Message is set in order, each later step overriding an earlier one: reason
                    // phrase, then the 404 and 503 texts, then the body on success. A 500 with
                    // reason phrase "Internal Server Error" returns that phrase, while a 404
                    // returns the no-internet text even though the server answered.
                    resObj.Message = response.ReasonPhrase;
                    if ((int)response.StatusCode == 404)
                    {
                        resObj.Message = new ResourcesStrings().Resource("no_internet_msg");
                    }

                    if ((int)response.StatusCode == 503)
                    {
                        resObj.Message = new ResourcesStrings().Resource("error_msg");
                    }

                    if (response.IsSuccessStatusCode)
                    {
                        resObj.Status = true;
                        resObj.Message = await response.Content.ReadAsStringAsync();
                    }

                    // Fills in the general error text when a failed reply has left no message so
                    // far.
                    if (!response.IsSuccessStatusCode)
                    {
                        if (string.IsNullOrEmpty(resObj.Message))
                        {
                            resObj.Message = new ResourcesStrings().Resource("error_msg");
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A send failure, a timeout or a cancelled post shows as no internet; any
                    // other exception shows the general error, while Status stays false.
                    if (ex is HttpRequestException || ex is OperationCanceledException || ex.Message.Contains("An error occurred while sending the request."))
                    {
                        resObj.Message = new ResourcesStrings().Resource("no_internet_msg");
                    }
                    else
                    {
                        resObj.Message = new ResourcesStrings().Resource("error_msg");
                    }
                }
            }
            return resObj;
        }

        /// <summary>
        /// Same flow as postRespDataWithSignature, but the body is a string that is signed and sent
        /// verbatim, so the caller controls its exact text; it is not checked to be valid JSON.
        /// </summary>
        public static async Task<Response> postRespDataWithSignatureString(string url, string token, string uid, string jsonReqData, CancellationTokenSource cancelSource)
        {
            Response resObj = new Response();
            resObj.Message = "";
            resObj.Status = false;

            using (HttpClient client = new HttpClient())
            {
                try
                {
                    HttpContent content_json;

                    client.BaseAddress = new Uri(ApiUtility.m_base_url);
                    client.DefaultRequestHeaders.Add("User-Agent", string.IsNullOrEmpty(ApiUtility.userAgent) ? "Win Phone Test Case" : ApiUtility.userAgent);
                    string deviceInfo = ApiUtility.DeviceID + "/" + ApiUtility.GetDeviceDetail().OperatingSystem + "/8.1/" + ApiUtility.buildVersion + "/" + ApiUtility.appVersion;
                    client.DefaultRequestHeaders.Add("x-bsy-did", deviceInfo);
                    client.DefaultRequestHeaders.Add("x-bsy-cid", DataEnc.CalculateHashForString(ApiUtility.DeviceID));
                    client.DefaultRequestHeaders.Add("x-bsy-net", DataEnc.NetworkPhoneType(ApiUtility.network_type).ToString());
                    if (ApiUtility.network_type == NetworkType.WiFi)
                        client.DefaultRequestHeaders.Add("x-bsy-snet", DataEnc.NetworkType(ApiUtility.network_signal_type).ToString());

                    if (!string.IsNullOrEmpty(token) && !string.IsNullOrEmpty(uid))
                    {
                        MacAlgorithmProvider hashObj = MacAlgorithmProvider.OpenAlgorithm(MacAlgorithmNames.HmacSha1);
                        IBuffer hashKeyMaterial1 = CryptographicBuffer.ConvertStringToBinary("POST" + url + jsonReqData, BinaryStringEncoding.Utf8);
                        IBuffer hashKeyMaterial2 = CryptographicBuffer.ConvertStringToBinary(token, BinaryStringEncoding.Utf8);
                        string signData = CryptographicBuffer.EncodeToBase64String(CryptographicEngine.Sign(hashObj.CreateKey(hashKeyMaterial2), hashKeyMaterial1));
                        client.DefaultRequestHeaders.Add("x-bsy-utkn", uid + ":" + signData);
                    }

                    client.Timeout = new TimeSpan(0, 0, 30);
                    // The same string used in the signature above becomes the body, so the signed
                    // and sent text cannot differ.
                    content_json = new StringContent(jsonReqData, System.Text.Encoding.UTF8, "application/json");

                    if (!NetworkInterface.GetIsNetworkAvailable())
                    {
                        resObj.Status = false;
                        resObj.Message = new ResourcesStrings().Resource("no_internet_msg");
                        return resObj;
                    }
                    var response_task = Task.Run(() =>
                    {
                        Task<HttpResponseMessage> httpTask = client.PostAsync(url, content_json, cancelSource.Token);
                        // Same timeout path as the JObject version: the caller's source is
                        // cancelled and the thrown cancellation reaches the catch below.
                        if (Task.WaitAny(new Task[] { httpTask }, ApiUtility.SOCKET_TIMEOUT) < 0)
                        {
                            cancelSource.Cancel();
                            throw new OperationCanceledException(new ResourcesStrings().Resource("no_internet_msg"));
                        }
                        var taskresp = httpTask.GetAwaiter().GetResult();
                        return taskresp;
                    }).ConfigureAwait(continueOnCapturedContext: false);

                    var response = await response_task;

                    resObj.Message = response.ReasonPhrase;
                    if ((int)response.StatusCode == 404)
                    {
                        resObj.Message = new ResourcesStrings().Resource("no_internet_msg");
                    }

                    if ((int)response.StatusCode == 503)
                    {
                        resObj.Message = new ResourcesStrings().Resource("error_msg");
                    }

                    if (response.IsSuccessStatusCode)
                    {
                        resObj.Status = true;
                        // Status is set true before the body is read, so it stays true on any 2xx
                        // reply even if reading the body throws.
                        resObj.Message = await response.Content.ReadAsStringAsync();
                    }

                    if (!response.IsSuccessStatusCode)
                    {
                        if (string.IsNullOrEmpty(resObj.Message))
                        {
                            resObj.Message = new ResourcesStrings().Resource("error_msg");
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A send failure, any cancellation or a message containing the send-failure
                    // text maps to the no-internet text. Anything else maps to the general error
                    // text.
                    if (ex is HttpRequestException || ex is OperationCanceledException || ex.Message.Contains("An error occurred while sending the request."))
                    {
                        resObj.Message = new ResourcesStrings().Resource("no_internet_msg");
                    }
                    else
                    {
                        resObj.Message = new ResourcesStrings().Resource("error_msg");
                    }
                }
            }
            return resObj;
        }
    }
}

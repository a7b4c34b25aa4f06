/*
 * Sends HTTP GET requests to the app's API and turns each outcome into a Response whose Status is
 * true only for a success status code, with Message holding either the body or a user-facing text.
 * Every method creates and disposes its own HttpClient and reads shared static settings from
 * ApiUtility: base URL, user agent, device and network details, and the socket timeout. The three
 * signed variants add device and network headers and, when both a token and a uid are given, an
 * HMAC-SHA1 signature of "GET" plus the request URL. They differ in how the URL is resolved and
 * how the timeout is enforced.
 */
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Windows.Security.Cryptography;
using Windows.Security.Cryptography.Core;
using Windows.Storage.Streams;
using JalleVik.Api;
using JalleVik.Api.MethodClass;
using System.Net.NetworkInformation;

namespace JalleVik.Api.ApiHelper
{
    /// <summary>
    /// Holds only static methods and keeps no state of its own, so concurrent calls share nothing
    /// except the ApiUtility settings they read.
    /// </summary>
    public class GetRequestHelper
    {
    	/// <summary>
    	/// Sends a bare GET against the configured base URL with only a User-Agent header, without
    	/// device headers or a signature. Being async void, callers cannot await it or observe its
    	/// outcome, and the empty catch absorbs every exception.
    	/// </summary>
    	public async static void getUntracReq(string url, CancellationToken canceltoken)
        {
            Response response = new Response();
            response.Message = "";
            response.Status = false;

            using (HttpClient client = new HttpClient())
            {
                try
                {
                    client.BaseAddress = new Uri(ApiUtility.m_base_url);

                    // When ApiUtility.userAgent is null or empty, a fixed fallback string is sent
                    // instead.
                    client.DefaultRequestHeaders.Add("User-Agent", string.IsNullOrEmpty(ApiUtility.userAgent) ? "Win Phone Test Case" : ApiUtility.userAgent);

                    //get response
                    var result = await client.GetAsync(url, canceltoken);
                    // The reason phrase is the default message; a success response replaces it
                    // with the body below.
                    response.Message = result.ReasonPhrase;

                    if (result.IsSuccessStatusCode)
                    {
                        response.Status = true;
                        response.Message = await result.Content.ReadAsStringAsync();
                    }
                    // On failure with an empty reason phrase, "Please try again" is set first, but
                    // the 404 and 503 checks after it can still overwrite it.
                    if (!response.Status && string.IsNullOrEmpty(response.Message))
                    {
                        response.Message = "Please try again";
                    }
                    // A 404 from the server is shown as the no-internet text, not as a
                    // missing-resource error.
                    if (result.StatusCode == System.Net.HttpStatusCode.NotFound)
                    {
                        response.Message = new ResourcesStrings().Resource("no_internet_msg");

                    }
                    if (result.StatusCode == System.Net.HttpStatusCode.ServiceUnavailable)
                    {
                        response.Message = new ResourcesStrings().Resource("error_msg");
                    }
                    result = null;
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Signed GET resolved against ApiUtility.m_base_url, or against the host of an absolute
        /// http URL. The timeout is enforced by waiting on the request for
        /// ApiUtility.SOCKET_TIMEOUT and cancelling the caller's source if it runs out. The
        /// returned Response has Status true only for a success status code.
        /// </summary>
        public async static Task<Response> getRespDataWithSignature(string url, string token, string uid, CancellationTokenSource cancelSource)
        {
            using (HttpClient client = new HttpClient())
            {

                Response response = new Response();
                response.Message = "";
                response.Status = false;

                try
                {
                    // This base address is kept unless the URL check below replaces it.
                    client.BaseAddress = new Uri(ApiUtility.m_base_url);
                    // An absolute http URL is split at its first "/music": the part before it
                    // becomes the base address and the rest is re-prefixed with "/music", so the
                    // signed string stays relative. A URL without "/music" leaves one piece and
                    // sample[1] throws, which the catch shows as the general error.
                    if (url.ToLower().Contains("http://"))
                    {
                        string[] sample = url.Split(new string[] { "/music" }, 2, StringSplitOptions.RemoveEmptyEntries);
                        client.BaseAddress = new Uri(sample[0]);
                        url = "/music" + sample[1];
                    }
                    //send device details
                    string device_det = ApiUtility.DeviceID + "/" + ApiUtility.GetDeviceDetail().OperatingSystem + "/8.1/"
                        + ApiUtility.buildVersion + "/" + ApiUtility.appVersion;

                    // The random GUID makes every request URL unique so no cache can answer it;
                    // because it is appended before signing, the signature covers it too. It
                    // starts the query string when the URL has none.
                    url = url + (url.Contains("?") ? "&" : "?") + "nocache=" + Guid.NewGuid().ToString();

                    //set user-agent and device details in header
                    client.DefaultRequestHeaders.Add("User-Agent", string.IsNullOrEmpty(ApiUtility.userAgent) ? "Win Phone Test Case" : ApiUtility.userAgent);
                    // The device header value has the form
                    // DeviceID/OS/8.1/buildVersion/appVersion, joined from the ApiUtility fields.
                    client.DefaultRequestHeaders.Add("x-bsy-did", device_det);
                    // The cid header carries DataEnc.CalculateHashForString applied to the device
                    // ID, not the raw ID.
                    client.DefaultRequestHeaders.Add("x-bsy-cid", DataEnc.CalculateHashForString(ApiUtility.DeviceID));
                    client.DefaultRequestHeaders.Add("x-bsy-net", DataEnc.NetworkPhoneType(ApiUtility.network_type).ToString());
                    // The signal-type header is added only when network_type is 0; any other value
                    // sends just x-bsy-net.
                    if (ApiUtility.network_type == 0)
                    {
                        client.DefaultRequestHeaders.Add("x-bsy-snet", DataEnc.NetworkType(ApiUtility.network_signal_type).ToString());
                    }

                    //signature stuff added here
                    if (!string.IsNullOrEmpty(token) && !string.IsNullOrEmpty(uid))
                    {
                        // HMAC-SHA1 keyed with the UTF-8 token over the UTF-8 bytes of "GET" plus
                        // the final relative url, nocache parameter included. The server can only
                        // match it if url is not altered after this point.
                        var strNameHashed = MacAlgorithmProvider.OpenAlgorithm(MacAlgorithmNames.HmacSha1);
                        var binStr = CryptographicBuffer.ConvertStringToBinary("GET" + url, BinaryStringEncoding.Utf8);
                        var binKey = CryptographicBuffer.ConvertStringToBinary(token, BinaryStringEncoding.Utf8);
                        var hashedVal = CryptographicEngine.Sign(strNameHashed.CreateKey(binKey), binStr);
                        string signVal = CryptographicBuffer.EncodeToBase64String(hashedVal);

                        // The header value is the uid, a colon, then the Base64 MAC, for example
                        // "42:abc...=".
                        client.DefaultRequestHeaders.Add("x-bsy-utkn", uid + ":" + signVal);
                    }
                    // If the source is already cancelled, nothing is sent, and the caller gets
                    // Status false with an empty Message.
                    if (cancelSource.Token.IsCancellationRequested)
                    {
                        return response;
                    }

                    // When no network interface is available, the no-internet text is returned
                    // before any request is attempted.
                    if (!NetworkInterface.GetIsNetworkAvailable())
                    {
                        response.Status = false;
                        response.Message = new ResourcesStrings().Resource("no_internet_msg");
                        return response;
                    }

                    // The blocking WaitAny runs on a thread-pool thread so the awaiting caller is
                    // not blocked while the timeout runs.
                    var result = await Task.Run(() =>
                    {
                        var requestTask = client.GetAsync(url, cancelSource.Token);
                        // WaitAny returns -1 when SOCKET_TIMEOUT (milliseconds) passes first;
                        // cancelling then makes GetResult throw, and the catch sets the same
                        // message.
                        if (Task.WaitAny(new Task[] { requestTask }, ApiUtility.SOCKET_TIMEOUT) < 0)
                        {
                            // This cancels the caller's CancellationTokenSource itself, so any
                            // other work holding that source's token also sees cancellation.
                            cancelSource.Cancel();
                            response.Message = new ResourcesStrings().Resource("no_internet_msg");
                        }
                        return requestTask.GetAwaiter().GetResult();
                    }).ConfigureAwait(false);

                    // The status checks run in order and each can overwrite Message. A 503 gives
                    // error_msg, while a success sets Status and the body, which wins over the
                    // reason phrase.
                    response.Message = result.ReasonPhrase;

                    if (result.StatusCode == System.Net.HttpStatusCode.NotFound)
                    {
                        response.Message = new ResourcesStrings().Resource("no_internet_msg");
                    }

                    if (result.StatusCode == System.Net.HttpStatusCode.ServiceUnavailable)
                    {
                        response.Message = new ResourcesStrings().Resource("error_msg");
                    }

                    if (result.IsSuccessStatusCode)
                    {
                        response.Status = true;
                        response.Message = await result.Content.ReadAsStringAsync();
                    }
                    // A failure whose reason phrase is empty gets error_msg here, where
                    // getUntracReq used "Please try again".
                    if (!result.IsSuccessStatusCode && string.IsNullOrEmpty(response.Message))
                    {
                        response.Message = new ResourcesStrings().Resource("error_msg");
                    }
                    result = null;
                }
                catch (Exception ex)
                {
                    // A send failure (an HttpRequestException, or the phone's send-error text), a
                    // timeout or a cancelled request shows as no internet; any other exception
                    // shows the general error, with Status still false.
                    if (ex is HttpRequestException || ex is OperationCanceledException || ex.Message.Contains("An error occurred while sending the request."))
                    {
                        response.Message = new ResourcesStrings().Resource("no_internet_msg");
                    }
                    else
                    {
                        response.Message = new ResourcesStrings().Resource("error_msg");
                    }
                }
                // Every path that is not cancelled early or offline reaches this return, including
                // the catch, so callers always receive a Response and never an exception.
                return response;
            }
        }

        /// <summary>
        /// Same flow as getRespDataWithSignature, but it sets no BaseAddress and appends no nocache
        /// parameter, so url must already be absolute. The signature then covers "GET" plus that
        /// full URL exactly as passed.
        /// </summary>
        public async static Task<Response> getRespDataWithSignatureUrl(string url, string token, string uid, CancellationTokenSource cancelSource)
        {
            using (HttpClient client = new HttpClient())
            {
                Response response = new Response();
                response.Message = "";
                response.Status = false;

                try
                {
                    string device_det = ApiUtility.DeviceID + "/" + ApiUtility.GetDeviceDetail().OperatingSystem + "/8.1/"
                        + ApiUtility.buildVersion + "/" + ApiUtility.appVersion;

                    //set user-agent and device details in header
                    client.DefaultRequestHeaders.Add("User-Agent", string.IsNullOrEmpty(ApiUtility.userAgent) ? "Win Phone Test Case" : ApiUtility.userAgent);
                    client.DefaultRequestHeaders.Add("x-bsy-did", device_det);
                    client.DefaultRequestHeaders.Add("x-bsy-cid", DataEnc.CalculateHashForString(ApiUtility.DeviceID));
                    client.DefaultRequestHeaders.Add("x-bsy-net", DataEnc.NetworkPhoneType(ApiUtility.network_type).ToString());
                    if (ApiUtility.network_type == 0)
                    {
                        client.DefaultRequestHeaders.Add("x-bsy-snet", DataEnc.NetworkType(ApiUtility.network_signal_type).ToString());
                    }

                    //signature stuff added here
                    if (!string.IsNullOrEmpty(token) && !string.IsNullOrEmpty(uid))
                    {
                        var strNameHashed = MacAlgorithmProvider.OpenAlgorithm(MacAlgorithmNames.HmacSha1);
                        // Unlike the base-address variant, the signed string here includes
                        // whatever scheme and host the caller put in url.
                        var binStr = CryptographicBuffer.ConvertStringToBinary("GET" + url, BinaryStringEncoding.Utf8);
                        var binKey = CryptographicBuffer.ConvertStringToBinary(token, BinaryStringEncoding.Utf8);
                        var hashedVal = CryptographicEngine.Sign(strNameHashed.CreateKey(binKey), binStr);
                        string signVal = CryptographicBuffer.EncodeToBase64String(hashedVal);

                        client.DefaultRequestHeaders.Add("x-bsy-utkn", uid + ":" + signVal);
                    }

                    // An already-cancelled source returns Status false and an empty Message
                    // without sending anything.
                    if (cancelSource.Token.IsCancellationRequested)
                    {
                        return response;
                    }

                    if (!NetworkInterface.GetIsNetworkAvailable())
                    {
                        response.Status = false;
                        response.Message = new ResourcesStrings().Resource("no_internet_msg");
                        return response;
                    }

                    var result = await Task.Run(() =>
                    {
                        var requestTask = client.GetAsync(url, cancelSource.Token);
                        // WaitAny returns -1 once SOCKET_TIMEOUT milliseconds pass. Cancelling the
                        // source then makes GetResult throw, and the catch below maps that to
                        // no_internet_msg.
                        if (Task.WaitAny(new Task[] { requestTask }, ApiUtility.SOCKET_TIMEOUT) < 0)
                        {
                            cancelSource.Cancel();
                            response.Message = new ResourcesStrings().Resource("no_internet_msg");
                        }
                        return requestTask.GetAwaiter().GetResult();
                    }).ConfigureAwait(false);

                    // Message is resolved in the same order as in getRespDataWithSignature: reason
                    // phrase, then the 404 and 503 overrides, then the body on success.
                    response.Message = result.ReasonPhrase;

                    if (result.StatusCode == System.Net.HttpStatusCode.NotFound)
                    {
                        response.Message = new ResourcesStrings().Resource("no_internet_msg");
                    }

                    if (result.StatusCode == System.Net.HttpStatusCode.ServiceUnavailable)
                    {
                        response.Message = new ResourcesStrings().Resource("error_msg");
                    }

                    if (result.IsSuccessStatusCode)
                    {
                        response.Status = true;
                        response.Message = await result.Content.ReadAsStringAsync();
                    }
                    // A failed status with an empty reason phrase falls back to error_msg.
                    if (!result.IsSuccessStatusCode && string.IsNullOrEmpty(response.Message))
                    {
                        response.Message = new ResourcesStrings().Resource("error_msg");
                    }
                    result = null;
                }
                catch (Exception ex)
                {
                    // Send failures, cancellations and timeouts show as no internet, and any other
                    // exception shows the general error text.
                    if (ex is HttpRequestException || ex is OperationCanceledException || ex.Message.Contains("An error occurred while sending the request."))
                    {
                        response.Message = new ResourcesStrings().Resource("no_internet_msg");
                    }
                    else
                    {
                        response.Message = new ResourcesStrings().Resource("error_msg");
                    }
                }
                return response;
            }
        }

        /// <summary>
        /// Signed GET with a plain CancellationToken and no base address, so url must be absolute.
        /// It skips the network-availability check and relies on HttpClient.Timeout instead of a
        /// WaitAny wait on SOCKET_TIMEOUT.
        /// </summary>
        public async static Task<Response> getRespDataWithSignatureWithNoBase(string url, string token, string uid, CancellationToken canceltoken)
        {
            using (HttpClient client = new HttpClient())
            {
                Response response = new Response();
                response.Message = "";
                response.Status = false;

                try
                {
                    client.DefaultRequestHeaders.Add("User-Agent", string.IsNullOrEmpty(ApiUtility.userAgent) ? "Win Phone Test Case" : ApiUtility.userAgent);
                    //send device details
                    string device_det = ApiUtility.DeviceID + "/" + ApiUtility.GetDeviceDetail().OperatingSystem + "/8.1/"
                        + ApiUtility.buildVersion + "/" + ApiUtility.appVersion;

                    //set user-agent and device details in header
                    client.DefaultRequestHeaders.Add("x-bsy-did", device_det);
                    // The cid header holds the hashed device ID, as in the other signed variants.
                    client.DefaultRequestHeaders.Add("x-bsy-cid", DataEnc.CalculateHashForString(ApiUtility.DeviceID));
                    client.DefaultRequestHeaders.Add("x-bsy-net", DataEnc.NetworkPhoneType(ApiUtility.network_type).ToString());
                    // The signal-type header is sent only for network_type 0.
                    if (ApiUtility.network_type == 0)
                    {
                        client.DefaultRequestHeaders.Add("x-bsy-snet", DataEnc.NetworkType(ApiUtility.network_signal_type).ToString());
                    }

                    //signature stuff added here
                    if (!string.IsNullOrEmpty(token) && !string.IsNullOrEmpty(uid))
                    {
                        // The MAC is taken over "GET" plus url exactly as passed in, with no
                        // nocache parameter added.
                        var strNameHashed = MacAlgorithmProvider.OpenAlgorithm(MacAlgorithmNames.HmacSha1);
                        var binStr = CryptographicBuffer.ConvertStringToBinary("GET" + url, BinaryStringEncoding.Utf8);
                        var binKey = CryptographicBuffer.ConvertStringToBinary(token, BinaryStringEncoding.Utf8);
                        var hashedVal = CryptographicEngine.Sign(strNameHashed.CreateKey(binKey), binStr);
                        string signVal = CryptographicBuffer.EncodeToBase64String(hashedVal);

                        // The header format is "uid:Base64MAC"; the server identifies the user by
                        // the uid before the colon.
                        client.DefaultRequestHeaders.Add("x-bsy-utkn", uid + ":" + signVal);
                    }

                    // A fixed 30-second limit, not ApiUtility.SOCKET_TIMEOUT. It is set before
                    // GetAsync because HttpClient accepts timeout changes only before its first
                    // request.
                    client.Timeout = new TimeSpan(0, 0, 30);

                    // If the caller's token is already cancelled, Status stays false and Message
                    // stays empty.
                    if (canceltoken.IsCancellationRequested)
                    {
                        return response;
                    }

                    // A timeout here surfaces as a cancellation exception, which the catch below
                    // shows as no internet.
                    var result = await client.GetAsync(url, canceltoken);

                    // Message starts as the reason phrase and is overwritten by the checks below.
                    response.Message = result.ReasonPhrase;

                    if (result.StatusCode == System.Net.HttpStatusCode.NotFound)
                    {
                        response.Message = new ResourcesStrings().Resource("no_internet_msg");
                    }

                    if (result.StatusCode == System.Net.HttpStatusCode.ServiceUnavailable)
                    {
                        response.Message = new ResourcesStrings().Resource("error_msg");
                    }

                    // Only a success status code sets Status true, and the response body replaces
                    // any earlier message.
                    if (result.IsSuccessStatusCode)
                    {
                        response.Status = true;
                        response.Message = await result.Content.ReadAsStringAsync();
                    }
                    // A failure with an empty reason phrase gets the general error text.
                    if (!result.IsSuccessStatusCode && string.IsNullOrEmpty(response.Message))
                    {
                        response.Message = new ResourcesStrings().Resource("error_msg");
                    }
                    result = null;
                }
                catch (Exception ex)
                {
                    // A 30-second timeout or a cancelled token arrives here as an
                    // OperationCanceledException and is shown as no internet.
                    if (ex is HttpRequestException || ex is OperationCanceledException || ex.Message.Contains("An error occurred while sending the request."))
                    {
                        response.Message = new ResourcesStrings().Resource("no_internet_msg");
                    }
                    else
                    {
                        response.Message = new ResourcesStrings().Resource("error_msg");
                    }
                }
                // The Response is returned on every path that gets past the early cancellation
                // check, with Status still false after any exception.
                return response;
            }
        }



    }
}

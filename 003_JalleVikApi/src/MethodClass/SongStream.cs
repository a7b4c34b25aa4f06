/*
 * Fetches stream details for a song, a rented song or a hello tune purchase by sending a URL
 * supplied by the caller through a request helper, then parsing the body into SongStremData.
 * getSongById and getRentSongById call getRespDataWithSignature with a CancellationTokenSource,
 * while getPurchaseHellloTune calls getRespDataWithSignatureWithNoBase with a plain
 * CancellationToken. A failed request or a JsonException is reported in Error, and a parsed body
 * sets ResponseStatus.
 */
using Newtonsoft.Json;
using System;
using System.Threading;
using System.Threading.Tasks;
using JalleVik.Api.ApiHelper;
using JalleVik.Api.DataClass;

namespace JalleVik.Api.MethodClass
{
    public class SongStream : ModelBase
    {
        /// <summary>
        /// ostreamingUrl goes to the helper unchanged, so the caller must pass the complete path,
        /// and nothing here adds query parameters.
        /// </summary>
        public async Task<SongStremData> getSongById(string token, string uid, string userLang, string ostreamingUrl, CancellationTokenSource canceltoken)
        {
            SongStremData resultBody = new SongStremData();

            if (string.IsNullOrEmpty(userLang))
            {
                userLang = "en";
            }
           
            var requestUrl = await GetRequestHelper.getRespDataWithSignature(ostreamingUrl, token, uid, canceltoken);

            if (requestUrl.Status)
            {
                try
                {
                    // A body of "null" keeps the empty result, which then has no URL.
                    resultBody = (SongStremData)JsonConvert.DeserializeObject(requestUrl.Message, typeof(SongStremData)) ?? resultBody;

                    // ResponseStatus is set on the parsed object or on the empty fallback, so a
                    // "null" body still counts as success.
                    resultBody.ResponseStatus = true;
                }
                catch (JsonException ex)
                {
                    // Parsing failed before any assignment, so the result is the empty object with
                    // only Error set.
                    resultBody.Error = ex.Message;
                }
            }
            else
                resultBody.Error = requestUrl.Message;

            return resultBody;
        }

        /// <summary>
        /// Follows the same flow as getSongById but takes a rent URL, and a "null" body again keeps
        /// the empty result.
        /// </summary>
        public async Task<SongStremData> getRentSongById(string token, string uid, string userLang, string rentUrl, CancellationTokenSource canceltoken)
        {
            SongStremData resultBody = new SongStremData();

            if (string.IsNullOrEmpty(userLang))
            {
                userLang = "en";
            }

            var requestUrl = await GetRequestHelper.getRespDataWithSignature(rentUrl, token, uid, canceltoken);

            if (requestUrl.Status)
            {
                try
                {
                    resultBody = (SongStremData)JsonConvert.DeserializeObject(requestUrl.Message, typeof(SongStremData)) ?? resultBody;

                    resultBody.ResponseStatus = true;
                }
                catch (JsonException ex)
                {
                    resultBody.Error = ex.Message;
                }
            }
            else
                resultBody.Error = requestUrl.Message;

            return resultBody;
        }

        /// <summary>
        /// Unlike the two methods above, this one takes a CancellationToken rather than a source
        /// and calls the helper variant named WithNoBase, passing hellotuneUrl unchanged.
        /// </summary>
        public async Task<SongStremData> getPurchaseHellloTune(string token, string uid, string userLang, string hellotuneUrl, CancellationToken canceltoken)
        {
            SongStremData resultBody = new SongStremData();

            if (string.IsNullOrEmpty(userLang))
            {
                userLang = "en";
            }

            var requestUrl = await GetRequestHelper.getRespDataWithSignatureWithNoBase(hellotuneUrl, token, uid, canceltoken);

            if (requestUrl.Status)
            {
                try
                {
                    resultBody = (SongStremData)JsonConvert.DeserializeObject(requestUrl.Message, typeof(SongStremData));

                    resultBody.ResponseStatus = true;
                }
                catch (JsonException ex)
                {
                    resultBody.Error = ex.Message;
                }
            }
            else
                resultBody.Error = requestUrl.Message;

            return resultBody;
        }
    }
}

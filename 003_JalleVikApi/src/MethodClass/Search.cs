/*
 * Runs three music search requests and turns their JSON into result objects for a caller. Each
 * method builds a relative path with query parameters and sends it with token and uid through
 * GetRequestHelper.getRespDataWithSignature. When the returned status is true, the body is parsed
 * with Newtonsoft.Json; a failed request or a JsonException is reported in the Error field instead
 * of being thrown. getUnisearch maps the grouped response into ModSearch view entries, while
 * getSearch and getPopularSearches return the ItemData tree with JSON text stored in FullJson at
 * each level. getSearch also pages by count and page, and skips the request once the offset
 * reaches a known total.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using JalleVik.Api.ApiHelper;
using JalleVik.Api.DataClass;

namespace JalleVik.Api.MethodClass
{
    public class Search : ModelBase
    {
        /// <summary>
        /// Builds the grouped quick-search model, turning each response group into a ModSearchList
        /// and each of its entries into a ModSearchListItem. ResponseStatus is set only when the
        /// body parses to a non-null object, so a body of "null" returns an empty model with
        /// neither ResponseStatus nor Error set.
        /// </summary>
        public async Task<ModSearch> getUnisearch(string token, string uid, string userLang, string query, string bypassCache, string contentLang, CancellationTokenSource canceltoken)
        {
            var resultBody = new ItemData();
            var modBody = new ModSearch();

            // A null or empty language falls back to English before the path is built.
            if (string.IsNullOrEmpty(userLang))
            {
                userLang = "en";
            }

            // Only the query is URL-encoded; userLang and contentLang are appended as given.
            // bypassCache adds its flag only for the exact string "true", and contentLang is left
            // out when empty. For query "a b", a null userLang and no other options, the path is
            // /music/v2/unisearch?q=a+b&lang=en.
            var requestParameterUrl = "/music/v2/unisearch?q=" + System.Net.WebUtility.UrlEncode(query) + "&lang=" + userLang + (bypassCache == "true" ? "&bypassCache=true" : "") + (!string.IsNullOrEmpty(contentLang) ? "&contentLang=" + contentLang : "");

            var requestUrl = await GetRequestHelper.getRespDataWithSignature(requestParameterUrl, token, uid, canceltoken);

            if (requestUrl.Status)
            {
                try
                {
                    // A body of "null" gives a null resultBody, which the check below skips.
                    resultBody = (ItemData)JsonConvert.DeserializeObject(requestUrl.Message, typeof(ItemData));

                    if (resultBody != null)
                    {
                        // An absent Items list, or an absent list in a group, gives no groups or
                        // no entries, as in getSearch.
                        foreach (ItemData dataType in resultBody.Items ?? new List<ItemData>())
                        {
                            var modType = new ModSearchList();

                            modType.SearchId = dataType.Id;
                            modType.SearchSubtitle = dataType.Subtitle;
                            modType.SearchSubtype = dataType.Subtype;
                            modType.SearchTitle = dataType.Title;
                            modType.SearchType = dataType.Type;

                            // The bottom bar shows when a group has more results than it returned:
                            // Total 25 with Count 5 gives true, and equal values give false.
                            modType.IsBottomBarVisible = dataType.Total > dataType.Count;

                            foreach (ItemData dataItem in dataType.Items ?? new List<ItemData>())
                            {
                                var modItem = new ModSearchListItem();

                                modItem.Id = dataItem.Id;
                                modItem.ThumbnailUrl = dataItem.ThumbnailUrl;
                                modItem.Title = dataItem.Title;

                                // Only the exact type "SONG" keeps its subtitle, sets IsHolding
                                // and uses image height 30. Every other type gets an empty
                                // subtitle, the arrow icon and height 15.
                                if (dataItem.Type == "SONG")
                                {
                                    modItem.IsHolding = true;
                                    modItem.Subtitle = dataItem.Subtitle;
                                    modItem.ImgHeight = 30;
                                }
                                else
                                {
                                    modItem.Subtitle = "";
                                    modItem.IsHolding = false;
                                    modItem.ImgPath = "/Assets/Icons/arrow_right.png";
                                    modItem.ImgHeight = 15;
                                }

                                modItem.Type = dataItem.Type;
                                modType.SearchItemData.Add(modItem);
                            }

                            modBody.SearchData.Add(modType);
                        }

                        modBody.ResponseStatus = true;
                    }
                }
                catch (JsonException ex)
                {
                    // Parsing throws before any group is added, so the model returns with no
                    // groups and only Error set.
                    modBody.Error = ex.Message;
                }
            }
            else
                modBody.Error = requestUrl.Message;

            return modBody;
        }

        /// <summary>
        /// all songs, album, playlist, etc for the entered query
        /// </summary>
        /// <param name="query">query to search for</param>
        /// <returns>search results as ItemData</returns>
        public async Task<ItemData> getSearch(string token, string uid, string userLang, string query, string filter, int count, int page, int totalCount, string bypassCache, string contentLang, CancellationTokenSource canceltoken)
        {
            // offset counts the results of earlier pages, so page 2 with count 20 gives offset 40.
            // A totalCount of 0 always sends the request. Otherwise the request is sent only while
            // offset is below totalCount, so a totalCount of 40 at offset 40 skips it.
            var offset = page * count;
            if (totalCount == 0 || (totalCount > offset))
            {
                var resultBody = new ItemData();

                //make our url string
                if (string.IsNullOrEmpty(userLang))
                {
                    userLang = "en";
                }

                // Query and filter are URL-encoded, and count and offset are written as integers.
                var requestParameterUrl = "/music/v2/search?q=" + System.Net.WebUtility.UrlEncode(query) + "&filter=" + System.Net.WebUtility.UrlEncode(filter) + "&lang=" + userLang + "&count=" + count + "&offset=" + offset + (bypassCache == "true" ? "&bypassCache=true" : "") + (!string.IsNullOrEmpty(contentLang) ? "&contentLang=" + contentLang : "");

                var requestUrl = await GetRequestHelper.getRespDataWithSignature(requestParameterUrl, token, uid, canceltoken);

                if (requestUrl.Status)
                {
                    try
                    {
                        // A body of "null" keeps the empty result, which then has no Items.
                        resultBody = (ItemData)JsonConvert.DeserializeObject(requestUrl.Message, typeof(ItemData)) ?? resultBody;
                        // FullJson on the top level holds the raw response text exactly as
                        // received.
                        resultBody.FullJson = requestUrl.Message;
                        resultBody.ResponseStatus = true;

                        if (resultBody.Items != null)
                        {
                            // With nulls omitted, each group's and entry's FullJson holds only the
                            // properties that have values after parsing. It is a re-serialization
                            // of the typed object, not a slice of the raw text.
                            var jsonSettings = new JsonSerializerSettings()
                            {
                                NullValueHandling = NullValueHandling.Ignore
                            };

                            foreach (ItemData dataType in resultBody.Items)
                            {
                                // The group is serialized before its entries get their own
                                // FullJson, so the group's string carries no entry FullJson
                                // values.
                                dataType.FullJson = JsonConvert.SerializeObject(dataType, jsonSettings);
                                if (dataType.Items != null)
                                {
                                    foreach (ItemData dataItem in dataType.Items)
                                    {
                                        dataItem.FullJson = JsonConvert.SerializeObject(dataItem, jsonSettings);
                                    }
                                }
                            }
                        }
                        return resultBody;
                    }
                    catch (JsonException ex)
                    {
                        // This catches JsonExceptions from parsing and from the re-serialization
                        // loop, and the Error goes on whatever resultBody holds at that point.
                        resultBody.Error = ex.Message;
                        return resultBody;
                    }
                }

                resultBody.Error = requestUrl.Message;
                return resultBody;
            }
            else
            {
                // Past the known total no request is made, and an empty result with ResponseStatus
                // true tells the caller there is nothing more to load, not that an error occurred.
                var resultBody = new ItemData();
                resultBody.ResponseStatus = true;
                return resultBody;
            }
        }

        /// <summary>
        /// Parsing and FullJson handling follow the same pattern as getSearch, and a body of "null"
        /// likewise keeps the empty result.
        /// </summary>
        public async Task<ItemData> getPopularSearches(string token, string uid, CancellationTokenSource canceltoken)
        {
            var resultBody = new ItemData();

            // The path is fixed, and no query, language or paging parameters are sent.
            var requestUrl = await GetRequestHelper.getRespDataWithSignature("/music/v2/popularsearches", token, uid, canceltoken);

            if (requestUrl.Status)
            {
                try
                {
                    resultBody = (ItemData)JsonConvert.DeserializeObject(requestUrl.Message, typeof(ItemData)) ?? resultBody;
                    resultBody.FullJson = requestUrl.Message;
                    resultBody.ResponseStatus = true;

                    if (resultBody.Items != null)
                    {
                        var jsonSettings = new JsonSerializerSettings()
                        {
                            NullValueHandling = NullValueHandling.Ignore
                        };

                        foreach (ItemData dataType in resultBody.Items)
                        {
                            dataType.FullJson = JsonConvert.SerializeObject(dataType, jsonSettings);
                            if (dataType.Items != null)
                            {
                                foreach (ItemData dataItem in dataType.Items)
                                {
                                    dataItem.FullJson = JsonConvert.SerializeObject(dataItem, jsonSettings);
                                }
                            }
                        }
                    }

                    return resultBody;
                }
                catch (JsonException ex)
                {
                    resultBody.Error = ex.Message;
                    return resultBody;
                }
            }

            resultBody.Error = requestUrl.Message;
            return resultBody;
        }
    }
}

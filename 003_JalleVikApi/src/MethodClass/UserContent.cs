/*
 * Reads a signed-in user's music library from a web API and sends two kinds of posts to it. The
 * reads are the my-music and collection summaries, paged playlists, rentals, favorites, downloads
 * and listening journey, rented ids and subscription packs; the posts are promo codes and
 * analytics batches. Every call goes through GetRequestHelper or PostRequestHelper with the
 * caller's token and uid. Each method awaits the helper's Response and, when Status is true,
 * parses Message with Json.NET into a result object, then fills display fields such as subtitles,
 * icons, action lists and per-item JSON. A failed Response or a JsonException while parsing
 * becomes a message in Error rather than an exception. The paged methods share one rule: offset is
 * page times count, and a page wholly past a known total returns an empty success without a
 * request.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using JalleVik.Api.Anylytics;
using JalleVik.Api.ApiHelper;
using JalleVik.Api.DataClass;
using JalleVik.Utility;

namespace JalleVik.Api.MethodClass
{
    /// <summary>
    /// Stateless set of API calls: no fields are declared here, so each method depends only on its
    /// arguments and the shared request helpers. Every result type has ResponseStatus and Error,
    /// which callers read instead of catching exceptions.
    /// </summary>
    public class UserContent : ModelBase
    {
        /// <summary>
        /// Loads the my-music overview in one unpaged request and labels each summary row with a
        /// count subtitle, so the caller can show the rows without further formatting.
        /// </summary>
        public async Task<ItemData> getMyMusic(string token, string uid, string userLang, CancellationTokenSource canceltoken)
        {
            // Created up front so that a transport failure or a parse error still returns a
            // non-null object that carries only Error.
            ItemData itemData = new ItemData();
            if (string.IsNullOrEmpty(userLang))
            {
                // A null or empty language becomes "en", so the query always has a lang value.
                userLang = "en";
            }
            // The count is fixed at 50 and no offset is sent, so this view is never paged.
            Response resData = await GetRequestHelper.getRespDataWithSignature("/music/v2/mymusic?lang=" + userLang + "&count=50", token, uid, canceltoken);
            if (resData.Status)
            {
                try
                {
                    // A body that parses to null, such as the literal null, keeps the empty object
                    // built above instead of leaving a null to dereference on the next line.
                    itemData = (ItemData)JsonConvert.DeserializeObject(resData.Message, typeof(ItemData)) ?? itemData;
                    // The raw response text is stored whole, so a caller can read fields that
                    // ItemData does not map.
                    itemData.FullJson = resData.Message;
                    itemData.ResponseStatus = true;
                    if (itemData != null && itemData.Items != null)
                    {
                        foreach (ItemData items in itemData.Items)
                        {
                            // Rows are matched by Id. Any Id other than these five keeps whatever
                            // Subtitle the server sent. The four counted cases use continue and
                            // the journey case uses break; both simply move to the next row.
                            switch (items.Id)
                            {
                                case "rentals":
                                    {
                                        ItemData rentalsItem = items;
                                        // Only a Total above 1 takes the plural: Total 3 gives "3
                                        // songs" and Total 1 gives "1 song".
                                        string rentalsSubtitle = ((items.Total > 1) ? (items.Total + " songs") : (items.Total + " song"));
                                        rentalsItem.Subtitle = rentalsSubtitle;
                                        continue;
                                    }
                                case "downloads":
                                    {
                                        ItemData downloadsItem = items;
                                        string downloadsSubtitle = ((items.Total > 1) ? (items.Total + " songs") : (items.Total + " song"));
                                        downloadsItem.Subtitle = downloadsSubtitle;
                                        continue;
                                    }
                                case "favorites":
                                    {
                                        ItemData favoritesItem = items;
                                        string favoritesSubtitle = ((items.Total > 1) ? (items.Total + " songs") : (items.Total + " song"));
                                        favoritesItem.Subtitle = favoritesSubtitle;
                                        continue;
                                    }
                                case "user_playlist":
                                    {
                                        ItemData playlistItem = items;
                                        // Playlists use the same count rule with a different noun:
                                        // Total 2 gives "2 playlists".
                                        string playlistSubtitle = ((items.Total > 1) ? (items.Total + " playlists") : (items.Total + " playlist"));
                                        playlistItem.Subtitle = playlistSubtitle;
                                        continue;
                                    }
                                case "journey":
                                    // The journey row gets a fixed label and no count.
                                    items.Subtitle = "Music History";
                                    break;
                            }
                        }
                    }
                }
                catch (JsonException ex)
                {
                    // Only JsonException is caught. ResponseStatus may already be true here if the
                    // exception came after the parse, and any other exception propagates to the
                    // caller.
                    itemData.Error = ex.Message;
                }
            }
            else
            {
                // On transport failure Message holds the helper's error text instead of JSON, and
                // it is passed on as Error.
                itemData.Error = resData.Message;
            }
            return itemData;
        }

        /// <summary>
        /// Fetches one page of playlists. It can be narrowed to a single playlist by id, and each
        /// returned item and its direct children get their own JSON text in FullJson.
        /// </summary>
        public async Task<ItemData> getPlaylists(string token, string uid, string userLang, int count, int page, int totalCount, string playlistId, CancellationTokenSource canceltoken)
        {
            ItemData itemData = new ItemData();
            // Pages are zero-based: count 20 and page 3 give offset 60, so the request asks for
            // items 60 to 79.
            int offset = page * count;
            // A totalCount of 0 means the total is unknown and the request is always made.
            // Otherwise a page that starts at or past the total is skipped: with totalCount 55,
            // count 20 and page 3, 55 <= 60, so an empty result with ResponseStatus true comes
            // back and nothing is sent.
            if (totalCount != 0 && totalCount <= offset)
            {
                itemData.ResponseStatus = true;
            }
            else
            {
                if (string.IsNullOrEmpty(userLang))
                {
                    userLang = "en";
                }
                // The id parameter is appended only when playlistId is non-empty; otherwise the
                // server returns the general playlist page.
                Response resData = await GetRequestHelper.getRespDataWithSignature("/music/v2/playlists?lang=" + userLang + "&count=" + count + "&offset=" + offset + (string.IsNullOrEmpty(playlistId) ? "" : ("&id=" + playlistId)), token, uid, canceltoken);
                if (resData.Status)
                {
                    try
                    {
                        itemData = (ItemData)JsonConvert.DeserializeObject(resData.Message, typeof(ItemData)) ?? itemData;
                        itemData.FullJson = resData.Message;
                        itemData.ResponseStatus = true;
                        if (itemData.Items != null)
                        {
                            // Members that are null are left out of each per-item JSON, which
                            // keeps those strings limited to the fields the item actually carries.
                            JsonSerializerSettings serializerSettings = new JsonSerializerSettings
                            {
                                NullValueHandling = NullValueHandling.Ignore
                            };
                            foreach (ItemData item in itemData.Items)
                            {
                                // A parent is serialized before its children receive FullJson, so
                                // its text reflects the children as they were deserialized.
                                item.FullJson = JsonConvert.SerializeObject(item, serializerSettings);
                                if (item.Items == null)
                                {
                                    continue;
                                }
                                // Only two levels are covered: children get their own FullJson,
                                // but deeper descendants get none of their own.
                                foreach (ItemData childItem in item.Items)
                                {
                                    childItem.FullJson = JsonConvert.SerializeObject(childItem, serializerSettings);
                                }
                            }
                        }
                    }
                    catch (JsonException ex)
                    {
                        // The error text comes from the parse or re-serialization step; on this
                        // path the request itself succeeded.
                        itemData.Error = ex.Message;
                    }
                }
                else
                {
                    itemData.Error = resData.Message;
                }
            }
            return itemData;
        }

        /// <summary>
        /// Fetches one page of rentals with the same skip rule, defaults and per-item FullJson
        /// handling as getPlaylists, but without an id filter.
        /// </summary>
        public async Task<ItemData> getRentals(string token, string uid, string userLang, int count, int page, int totalCount, CancellationTokenSource canceltoken)
        {
            ItemData itemData = new ItemData();
            int offset = page * count;
            // With totalCount 40, count 20 and page 2, offset 40 equals the total, so no request
            // is made.
            if (totalCount != 0 && totalCount <= offset)
            {
                itemData.ResponseStatus = true;
            }
            else
            {
                if (string.IsNullOrEmpty(userLang))
                {
                    userLang = "en";
                }
                // Here the offset is the computed page start, for example 20 for page 1 with count
                // 20.
                Response resData = await GetRequestHelper.getRespDataWithSignature("/music/v2/rentals?lang=" + userLang + "&count=" + count + "&offset=" + offset, token, uid, canceltoken);
                if (resData.Status)
                {
                    try
                    {
                        itemData = (ItemData)JsonConvert.DeserializeObject(resData.Message, typeof(ItemData)) ?? itemData;
                        itemData.FullJson = resData.Message;
                        itemData.ResponseStatus = true;
                        if (itemData.Items != null)
                        {
                            JsonSerializerSettings serializerSettings = new JsonSerializerSettings
                            {
                                NullValueHandling = NullValueHandling.Ignore
                            };
                            foreach (ItemData item in itemData.Items)
                            {
                                item.FullJson = JsonConvert.SerializeObject(item, serializerSettings);
                                if (item.Items == null)
                                {
                                    continue;
                                }
                                foreach (ItemData childItem in item.Items)
                                {
                                    childItem.FullJson = JsonConvert.SerializeObject(childItem, serializerSettings);
                                }
                            }
                        }
                    }
                    catch (JsonException ex)
                    {
                        itemData.Error = ex.Message;
                    }
                }
                else
                {
                    itemData.Error = resData.Message;
                }
            }
            return itemData;
        }

        /// <summary>
        /// Asks which ids are rented for the given id and type. No language is sent and no FullJson
        /// is kept, so the result carries only the parsed fields plus the status and error.
        /// </summary>
        public async Task<RentedIdData> getRentedIds(string token, string uid, string id, string type, CancellationTokenSource canceltoken)
        {
            RentedIdData rentedData = new RentedIdData();
            // The id and type are placed in the query exactly as given.
            Response resData = await GetRequestHelper.getRespDataWithSignature("/music/v2/rentedids?id=" + id + "&type=" + type, token, uid, canceltoken);
            if (resData.Status)
            {
                try
                {
                    // A null body keeps the empty RentedIdData, which still ends with
                    // ResponseStatus true.
                    rentedData = (RentedIdData)JsonConvert.DeserializeObject(resData.Message, typeof(RentedIdData)) ?? rentedData;
                    rentedData.ResponseStatus = true;
                }
                catch (JsonException ex)
                {
                    rentedData.Error = ex.Message;
                }
            }
            else
            {
                rentedData.Error = resData.Message;
            }
            return rentedData;
        }

        /// <summary>
        /// Fetches one page of the listening history and gives each entry a date subtitle and an
        /// icon path chosen by the event type. The page can be skipped by the same totalCount rule
        /// as the other paged calls.
        /// </summary>
        public async Task<MyJourney> getJourney(string token, string uid, string userLang, int count, int page, int totalCount, CancellationTokenSource canceltoken)
        {
            MyJourney myJourney = new MyJourney();
            int offset = page * count;
            // Pages past a known total return an empty journey marked as success.
            if (totalCount != 0 && totalCount <= offset)
            {
                myJourney.ResponseStatus = true;
            }
            else
            {
                if (string.IsNullOrEmpty(userLang))
                {
                    userLang = "en";
                }
                Response resData = await GetRequestHelper.getRespDataWithSignature("/music/v2/journey?lang=" + userLang + "&count=" + count + "&offset=" + offset, token, uid, canceltoken);
                if (resData.Status)
                {
                    try
                    {
                        // The Unix epoch, used as the base for item timestamps, which are read as
                        // milliseconds since 1970-01-01. The DateTime is built without a Kind.
                        DateTime dateTime = new DateTime(1970, 1, 1, 0, 0, 0);
                        // A null body keeps the empty journey; it, or a null item list, still
                        // reaches ResponseStatus true below, with nothing labelled.
                        myJourney = (MyJourney)JsonConvert.DeserializeObject(resData.Message, typeof(MyJourney)) ?? myJourney;
                        if (myJourney != null && myJourney.Items != null)
                        {
                            // Entries without a nested Item are skipped completely, so they keep
                            // their server subtitle and get no thumbnail or image.
                            foreach (SingleItemData item in myJourney.Items)
                            {
                                if (item.Item == null)
                                {
                                    continue;
                                }
                                // These two values are copied from the nested Item before the type
                                // switch, so they are set even for unknown types or zero
                                // timestamps.
                                item.ThumbnailUrl = item.Item.ThumbnailUrl;
                                item.RentedTimestamp = item.Item.RentedTimestamp;
                                string subtitle;
                                // Four event types get a date subtitle and an icon; any other Type
                                // leaves Subtitle and MediumImage as received.
                                switch (item.Type)
                                {
                                    case "SONG_PLAYED":
                                        // A timestamp of zero or below means no date, so the entry
                                        // keeps its received subtitle and image rather than
                                        // showing the epoch itself.
                                        if (item.Timestamp <= 0)
                                        {
                                            break;
                                        }
                                        // For example, a Timestamp of 86400000 becomes 1970-01-02
                                        // 00:00:00 before it is passed to dateConverter.
                                        subtitle = DateTimeHelper.dateConverter(dateTime.AddMilliseconds(item.Timestamp));
                                        item.Subtitle = subtitle;
                                        item.MediumImage = "/Assets/Icons/headphone_icon.png";
                                        break;
                                    case "ITEM_LIKED":
                                        if (item.Timestamp <= 0)
                                        {
                                            break;
                                        }
                                        subtitle = DateTimeHelper.dateConverter(dateTime.AddMilliseconds(item.Timestamp));
                                        item.Subtitle = subtitle;
                                        item.MediumImage = "/Assets/Icons/liked_icon.png";
                                        break;
                                    case "ITEM_RENTED":
                                        if (item.Timestamp <= 0)
                                        {
                                            break;
                                        }
                                        subtitle = DateTimeHelper.dateConverter(dateTime.AddMilliseconds(item.Timestamp));
                                        item.Subtitle = subtitle;
                                        item.MediumImage = "/Assets/Icons/rent_icon.png";
                                        break;
                                    case "ITEM_DOWNLOADED":
                                        // Same rule as the three cases above, written as a
                                        // positive test: only timestamps above zero set the
                                        // subtitle and the icon.
                                        if (item.Timestamp > 0)
                                        {
                                            subtitle = DateTimeHelper.dateConverter(dateTime.AddMilliseconds(item.Timestamp));
                                            item.Subtitle = subtitle;
                                            item.MediumImage = "/Assets/Icons/purchased_icon.png";
                                        }
                                        break;
                                }
                            }
                        }
                        // Set after labelling, so a parse failure above leaves it false.
                        myJourney.ResponseStatus = true;
                    }
                    catch (JsonException ex)
                    {
                        // The journey returned here is still the empty one built at the start,
                        // because the failed parse never replaced it.
                        myJourney.Error = ex.Message;
                    }
                }
                else
                {
                    myJourney.Error = resData.Message;
                }
            }
            return myJourney;
        }

        /// <summary>
        /// Fetches one page of favorites with the same skip rule, defaults and per-item FullJson
        /// handling as getRentals; only the path differs.
        /// </summary>
        public async Task<ItemData> getFavorites(string token, string uid, string userLang, int count, int page, int totalCount, CancellationTokenSource canceltoken)
        {
            ItemData itemData = new ItemData();
            int offset = page * count;
            // An unknown total (0) always sends a request; a known total stops the fetch once
            // offset reaches it.
            if (totalCount != 0 && totalCount <= offset)
            {
                itemData.ResponseStatus = true;
            }
            else
            {
                if (string.IsNullOrEmpty(userLang))
                {
                    userLang = "en";
                }
                Response resData = await GetRequestHelper.getRespDataWithSignature("/music/v2/favorites?lang=" + userLang + "&count=" + count + "&offset=" + offset, token, uid, canceltoken);
                if (resData.Status)
                {
                    try
                    {
                        itemData = (ItemData)JsonConvert.DeserializeObject(resData.Message, typeof(ItemData)) ?? itemData;
                        itemData.FullJson = resData.Message;
                        itemData.ResponseStatus = true;
                        if (itemData.Items != null)
                        {
                            JsonSerializerSettings serializerSettings = new JsonSerializerSettings
                            {
                                NullValueHandling = NullValueHandling.Ignore
                            };
                            // Each favorite and its direct children get null-free JSON text,
                            // parents before children.
                            foreach (ItemData item in itemData.Items)
                            {
                                item.FullJson = JsonConvert.SerializeObject(item, serializerSettings);
                                if (item.Items == null)
                                {
                                    continue;
                                }
                                foreach (ItemData childItem in item.Items)
                                {
                                    childItem.FullJson = JsonConvert.SerializeObject(childItem, serializerSettings);
                                }
                            }
                        }
                    }
                    catch (JsonException ex)
                    {
                        itemData.Error = ex.Message;
                    }
                }
                else
                {
                    itemData.Error = resData.Message;
                }
            }
            return itemData;
        }

        /// <summary>
        /// Fetches one page of downloads with the same skip rule, defaults and per-item FullJson
        /// handling as getFavorites.
        /// </summary>
        public async Task<ItemData> getDownloads(string token, string uid, string userLang, int count, int page, int totalCount, CancellationTokenSource canceltoken)
        {
            ItemData itemData = new ItemData();
            int offset = page * count;
            // For example, totalCount 10, count 10 and page 1 give offset 10, which is not below
            // the total, so no request is made.
            if (totalCount != 0 && totalCount <= offset)
            {
                itemData.ResponseStatus = true;
            }
            else
            {
                if (string.IsNullOrEmpty(userLang))
                {
                    userLang = "en";
                }
                Response resData = await GetRequestHelper.getRespDataWithSignature("/music/v2/downloads?lang=" + userLang + "&count=" + count + "&offset=" + offset, token, uid, canceltoken);
                if (resData.Status)
                {
                    try
                    {
                        itemData = (ItemData)JsonConvert.DeserializeObject(resData.Message, typeof(ItemData)) ?? itemData;
                        itemData.FullJson = resData.Message;
                        itemData.ResponseStatus = true;
                        if (itemData.Items != null)
                        {
                            JsonSerializerSettings serializerSettings = new JsonSerializerSettings
                            {
                                NullValueHandling = NullValueHandling.Ignore
                            };
                            // The per-item JSON covers the first two levels, as in the other paged
                            // lists.
                            foreach (ItemData item in itemData.Items)
                            {
                                item.FullJson = JsonConvert.SerializeObject(item, serializerSettings);
                                if (item.Items == null)
                                {
                                    continue;
                                }
                                foreach (ItemData childItem in item.Items)
                                {
                                    childItem.FullJson = JsonConvert.SerializeObject(childItem, serializerSettings);
                                }
                            }
                        }
                    }
                    catch (JsonException ex)
                    {
                        itemData.Error = ex.Message;
                    }
                }
                else
                {
                    itemData.Error = resData.Message;
                }
            }
            return itemData;
        }

        /// <summary>
        /// Loads the account's subscription packs, then builds for each pack a list of available
        /// actions and a list of labelled info lines in the order the server names them.
        /// </summary>
        public async Task<SubscriptionDataPackList> getPacks(string token, string uid, string userLang, CancellationTokenSource canceltoken)
        {
            SubscriptionDataPackList subscriptionDataList = new SubscriptionDataPackList();
            if (string.IsNullOrEmpty(userLang))
            {
                userLang = "en";
            }
            Response resData = await GetRequestHelper.getRespDataWithSignature("/music/v2/account/packs?lang=" + userLang, token, uid, canceltoken);
            if (resData.Status)
            {
                try
                {
                    // The body is read as a JSON array and replaces DataItems whole; a null body
                    // leaves DataItems null, and the result is still marked successful.
                    subscriptionDataList.DataItems = (List<SubscriptionDataPack>)JsonConvert.DeserializeObject(resData.Message, typeof(List<SubscriptionDataPack>));
                    if (subscriptionDataList.DataItems != null)
                    {
                        foreach (SubscriptionDataPack dataItem in subscriptionDataList.DataItems)
                        {
                            // A fresh list is built for every pack. ChangePlan comes first and
                            // SubscribeUnsubscribe second, and each is added only when present, so
                            // the list holds zero, one or two actions.
                            dataItem.ActionList = new List<ChangePlan>();
                            if (dataItem.ChangePlan != null)
                            {
                                dataItem.ActionList.Add(dataItem.ChangePlan);
                            }
                            if (dataItem.SubscribeUnsubscribe != null)
                            {
                                dataItem.ActionList.Add(dataItem.SubscribeUnsubscribe);
                            }
                            // Packs without info or without keys keep whatever DisplayText was
                            // deserialized, since it is only replaced below.
                            if (dataItem.SubscriptionInfo == null || dataItem.SubscriptionInfo.PackInfoKeys == null)
                            {
                                continue;
                            }
                            // The display lines are rebuilt from scratch, so anything deserialized
                            // into DisplayText for this pack is dropped.
                            dataItem.DisplayText = new List<InfoData>();
                            foreach (string packInfoKey in dataItem.SubscriptionInfo.PackInfoKeys)
                            {
                                // Keys are read in the server's order, and that order becomes the
                                // display order. Unknown keys are ignored, a key whose value is
                                // null adds nothing, and a key listed twice adds two lines. For
                                // example, keys "Status" then "Info" give two lines in that order.
                                switch (packInfoKey)
                                {
                                    case "Info":
                                        if (!(dataItem.SubscriptionInfo.Info == null))
                                        {
                                            dataItem.DisplayText.Add(new InfoData
                                            {
                                                KeyName = "Info",
                                                KeyValue = dataItem.SubscriptionInfo.Info
                                            });
                                        }
                                        break;
                                    case "Benefit":
                                        if (!(dataItem.SubscriptionInfo.Benefit == null))
                                        {
                                            dataItem.DisplayText.Add(new InfoData
                                            {
                                                KeyName = "Benefit",
                                                KeyValue = dataItem.SubscriptionInfo.Benefit
                                            });
                                        }
                                        break;
                                    case "Status":
                                        if (dataItem.SubscriptionInfo.Status != null)
                                        {
                                            dataItem.DisplayText.Add(new InfoData
                                            {
                                                KeyName = "Status",
                                                KeyValue = dataItem.SubscriptionInfo.Status
                                            });
                                        }
                                        break;
                                }
                            }
                        }
                    }
                    // Reached after the loop whether or not any pack was present.
                    subscriptionDataList.ResponseStatus = true;
                }
                catch (JsonException ex)
                {
                    subscriptionDataList.Error = ex.Message;
                }
            }
            else
            {
                subscriptionDataList.Error = resData.Message;
            }
            return subscriptionDataList;
        }

        /// <summary>
        /// Sends a promo code for the user. The body is a JSON object with one promoCode property,
        /// and the reply is read into PromocodeData.
        /// </summary>
        public async Task<PromocodeData> postPromocode(string userLang, string token, string uid, string promoCode, CancellationTokenSource canceltoken)
        {
            PromocodeData promocodeData = new PromocodeData();
            if (string.IsNullOrEmpty(userLang))
            {
                userLang = "en";
            }
            // A JObject is built so the code is written as a JSON string value, quoted and escaped
            // by Json.NET.
            JObject jObject = new JObject();
            jObject.Add("promoCode", JToken.FromObject(promoCode));
            // userLang is already non-empty at this point, so the inline check always picks
            // userLang.
            Response resData = await PostRequestHelper.postRespDataWithSignature("/music/v2/account/promocode?lang=" + ((userLang == "") ? "en" : userLang), token, uid, jObject, canceltoken);
            if (resData.Status)
            {
                try
                {
                    // The parsed reply replaces the default object; unlike the other methods there
                    // is no fallback for a null result.
                    promocodeData = (PromocodeData)JsonConvert.DeserializeObject(resData.Message, typeof(PromocodeData));
                    promocodeData.ResponseStatus = true;
                }
                catch (JsonException ex)
                {
                    promocodeData.Error = ex.Message;
                }
            }
            else
            {
                promocodeData.Error = resData.Message;
            }
            return promocodeData;
        }

        /// <summary>
        /// Sends one batch of analytics events with a batch id and the current Unix time in
        /// seconds. It reports success through StatStatus, which echoes the id when the server
        /// accepts the batch.
        /// </summary>
        public async Task<StatStatus> postStat(string userLang, string token, string uid, string statId, string statData, CancellationTokenSource canceltoken)
        {
            StatStatus itemData = new StatStatus();
            if (string.IsNullOrEmpty(userLang))
            {
                userLang = "en";
            }
            // The epoch and the current UTC time are both turned into tick spans so their
            // difference is the elapsed time since 1970.
            DateTime value = new DateTime(1970, 1, 1);
            TimeSpan epochSpan = new TimeSpan(value.Ticks);
            value = DateTime.UtcNow;
            // For example, a UtcNow exactly one day after the epoch gives 864000000000 ticks, or
            // 86400 seconds.
            TimeSpan timeSpan = new TimeSpan(value.Ticks) - epochSpan;
            // statData is wrapped in brackets, so a comma-separated run of event objects such as
            // {...},{...} parses as a two-element list, and a single object gives one element.
            // This parse sits before the try, so a JsonException here leaves the method instead of
            // filling Error.
            List<AnylyticsEventData> list = (List<AnylyticsEventData>)JsonConvert.DeserializeObject("[" + statData + "]", typeof(List<AnylyticsEventData>));
            // The long cast drops fractions, so 86400.9 seconds is sent as 86400.
            AnalyticsData obj = new AnalyticsData
            {
                timestamp = (long)timeSpan.TotalSeconds,
                id = statId,
                events = list
            };
            // Null members of the batch and its events are left out of the posted JSON.
            JsonSerializerSettings settings = new JsonSerializerSettings
            {
                NullValueHandling = NullValueHandling.Ignore
            };
            // The batch is sent as a pre-serialized string through the string variant of the post
            // helper, unlike postPromocode, which passes a JObject.
            Response resData = await PostRequestHelper.postRespDataWithSignatureString("/music/v2/stats?lang=" + ((userLang == "") ? "en" : userLang), token, uid, JsonConvert.SerializeObject(obj, settings), canceltoken);
            if (resData.Status)
            {
                try
                {
                    // A null reply keeps the default StatStatus, with no Status and no StatId.
                    itemData = (StatStatus)JsonConvert.DeserializeObject(resData.Message, typeof(StatStatus)) ?? itemData;
                    // StatId is echoed back only when Status is "ok" in any letter case, which
                    // lets the caller tell which batch was accepted; a null body has no Status.
                    if (itemData.Status != null && itemData.Status.ToLower() == "ok")
                    {
                        itemData.StatId = statId;
                    }
                    // Success here means the reply parsed; whether the server accepted the batch
                    // is shown by Status and StatId.
                    itemData.ResponseStatus = true;
                }
                catch (JsonException ex)
                {
                    itemData.Error = ex.Message;
                }
            }
            else
            {
                itemData.Error = resData.Message;
            }
            return itemData;
        }

        /// <summary>
        /// Loads the collections overview with no paging and labels each row exactly as getMyMusic
        /// does, from the /collections path instead of /mymusic.
        /// </summary>
        public async Task<ItemData> getCollection(string token, string uid, string userLang, CancellationTokenSource canceltoken)
        {
            ItemData itemData = new ItemData();
            if (string.IsNullOrEmpty(userLang))
            {
                userLang = "en";
            }
            // Unlike getMyMusic, no count is sent, so the number of rows is left to the server.
            Response resData = await GetRequestHelper.getRespDataWithSignature("/music/v2/collections?lang=" + userLang, token, uid, canceltoken);
            if (resData.Status)
            {
                try
                {
                    itemData = (ItemData)JsonConvert.DeserializeObject(resData.Message, typeof(ItemData)) ?? itemData;
                    itemData.FullJson = resData.Message;
                    itemData.ResponseStatus = true;
                    if (itemData != null && itemData.Items != null)
                    {
                        foreach (ItemData items in itemData.Items)
                        {
                            // Subtitles follow the same Id rules as getMyMusic: counted nouns for
                            // rentals, downloads, favorites and playlists, and a fixed label for
                            // journey.
                            switch (items.Id)
                            {
                                case "rentals":
                                    {
                                        ItemData rentalsItem = items;
                                        // Total 5 gives "5 songs" and Total 1 gives "1 song".
                                        string rentalsSubtitle = ((items.Total > 1) ? (items.Total + " songs") : (items.Total + " song"));
                                        rentalsItem.Subtitle = rentalsSubtitle;
                                        continue;
                                    }
                                case "downloads":
                                    {
                                        ItemData downloadsItem = items;
                                        string downloadsSubtitle = ((items.Total > 1) ? (items.Total + " songs") : (items.Total + " song"));
                                        downloadsItem.Subtitle = downloadsSubtitle;
                                        continue;
                                    }
                                case "favorites":
                                    {
                                        ItemData favoritesItem = items;
                                        string favoritesSubtitle = ((items.Total > 1) ? (items.Total + " songs") : (items.Total + " song"));
                                        favoritesItem.Subtitle = favoritesSubtitle;
                                        continue;
                                    }
                                case "user_playlist":
                                    {
                                        ItemData playlistItem = items;
                                        // Total 4 gives "4 playlists".
                                        string playlistSubtitle = ((items.Total > 1) ? (items.Total + " playlists") : (items.Total + " playlist"));
                                        playlistItem.Subtitle = playlistSubtitle;
                                        continue;
                                    }
                                case "journey":
                                    items.Subtitle = "Music History";
                                    break;
                            }
                        }
                    }
                }
                catch (JsonException ex)
                {
                    // As in the other methods, only a JsonException is turned into Error here.
                    itemData.Error = ex.Message;
                }
            }
            else
            {
                // A failed request returns the default ItemData with only Error filled.
                itemData.Error = resData.Message;
            }
            return itemData;
        }
    }
}

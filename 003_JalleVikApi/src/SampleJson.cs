/*
 * Produces a ModSearch result from a fixed, embedded search response instead of a network call.
 * The JSON literal is parsed into a nested ItemData tree. Each top-level package (albums, songs,
 * playlists) becomes a ModSearchList, and its entries become ModSearchListItem rows. Every call
 * parses the same text again and returns a new, independent result marked as successful.
 */
using System;
using System.Linq;
using Windows.Networking;
using Newtonsoft.Json;
using JalleVik.Api.DataClass;

namespace JalleVik.Api
{
    public class SampleJson
    {
        public ModSearch getSerachData()
        {
            // The literal has a root object with total, title, count, lang and an items array of
            // three PACKAGE groups. Each group has its own id, total, count, subtitle, subtype and
            // an items array of five entries with id, title, thumbnailUrl, type and, for songs
            // only, subtitle. Slashes in the URLs are escaped as \/, and JSON parsing turns them
            // back into plain slashes.
            string str="{\r\n\t\"total\" : 3,\r\n\t\"title\" : \"abh tr\",\r\n\t\"count\" : 3,\r\n\t\"items\" : [{\r\n\t\t\t\"id\" : \"ALBUM\",\r\n\t\t\t\"total\" : 36,\r\n\t\t\t\"title\" : \"ALBUMS\",\r\n\t\t\t\"count\" : 5,\r\n\t\t\t\"items\" : [{\r\n\t\t\t\t\t\"id\" : \"srch_erosintl_eros000062\",\r\n\t\t\t\t\t\"title\" : \"NH10\",\r\n\t\t\t\t\t\"thumbnailUrl\" : \"http:\\/\\/img.example\\/unsafe\\/50x50\\/top\\/http:\\/\\/cdn.example\\/music\\/srch_erosintl_eros0481.jpg\",\r\n\t\t\t\t\t\"type\" : \"ALBUM\"\r\n\t\t\t\t}, {\r\n\t\t\t\t\t\"id\" : \"srch_timewarner_643443180962\",\r\n\t\t\t\t\t\"title\" : \"AB Three\",\r\n\t\t\t\t\t\"thumbnailUrl\" : \"http:\\/\\/img.example\\/unsafe\\/50x50\\/top\\/http:\\/\\/cdn.example\\/srch_timewarner\\/music\\/srch_timewarner_A10302B0000003Q73T.jpg\",\r\n\t\t\t\t\t\"type\" : \"ALBUM\"\r\n\t\t\t\t}, {\r\n\t\t\t\t\t\"id\" : \"srch_sonymusic_886443811539\",\r\n\t\t\t\t\t\"title\" : \"Reincarnated\",\r\n\t\t\t\t\t\"thumbnailUrl\" : \"http:\\/\\/img.example\\/unsafe\\/50x50\\/top\\/http:\\/\\/cdn.example\\/srch_sonymusic\\/music\\/srch_sonymusic_A10328E0006401651P.jpg\",\r\n\t\t\t\t\t\"type\" : \"ALBUM\"\r\n\t\t\t\t}, {\r\n\t\t\t\t\t\"id\" : \"srch_sonymusic_886443174108\",\r\n\t\t\t\t\t\"title\" : \"Trance 100 - 2011 (Vol.2)\",\r\n\t\t\t\t\t\"thumbnailUrl\" : \"http:\\/\\/img.example\\/unsafe\\/50x50\\/top\\/http:\\/\\/cdn.example\\/srch_sonymusic\\/music\\/srch_sonymusic_A10328E0005815203D.jpg\",\r\n\t\t\t\t\t\"type\" : \"ALBUM\"\r\n\t\t\t\t}, {\r\n\t\t\t\t\t\"id\" : \"srch_sonymusic_886445014594\",\r\n\t\t\t\t\t\"title\" : \"Abstract - EP\",\r\n\t\t\t\t\t\"thumbnailUrl\" : \"http:\\/\\/img.example\\/unsafe\\/50x50\\/top\\/http:\\/\\/cdn.example\\/srch_sonymusic\\/music\\/srch_sonymusic_A10328E00072150143.jpg\",\r\n\t\t\t\t\t\"type\" : \"ALBUM\"\r\n\t\t\t\t}\r\n\t\t\t],\r\n\t\t\t\"subtype\" : \"Search\",\r\n\t\t\t\"subtitle\" : \"See more albums\",\r\n\t\t\t\"type\" : \"PACKAGE\"\r\n\t\t}, {\r\n\t\t\t\"id\" : \"SONG\",\r\n\t\t\t\"total\" : 48,\r\n\t\t\t\"title\" : \"SONGS\",\r\n\t\t\t\"count\" : 5,\r\n\t\t\t\"items\" : [{\r\n\t\t\t\t\t\"id\" : \"srch_sonymusic_A10328E0006401662J\",\r\n\t\t\t\t\t\"title\" : \"Ashtrays and Heartbreaks\",\r\n\t\t\t\t\t\"thumbnailUrl\" : \"http:\\/\\/img.example\\/unsafe\\/50x50\\/top\\/http:\\/\\/cdn.example\\/srch_sonymusic\\/music\\/srch_sonymusic_A10328E0006401662J.jpg\",\r\n\t\t\t\t\t\"subtitle\" : \"Snoop Lion-Reincarnated\",\r\n\t\t\t\t\t\"type\" : \"SONG\"\r\n\t\t\t\t}, {\r\n\t\t\t\t\t\"id\" : \"srch_timewarner_A10302B0000003Q7AF\",\r\n\t\t\t\t\t\"title\" : \"Dilema\",\r\n\t\t\t\t\t\"thumbnailUrl\" : \"http:\\/\\/img.example\\/unsafe\\/50x50\\/top\\/http:\\/\\/cdn.example\\/srch_timewarner\\/music\\/srch_timewarner_A10302B0000003Q7AF.jpg\",\r\n\t\t\t\t\t\"subtitle\" : \"AB Three-AB Three\",\r\n\t\t\t\t\t\"type\" : \"SONG\"\r\n\t\t\t\t}, {\r\n\t\t\t\t\t\"id\" : \"srch_timewarner_A10302B0000003Q7CB\",\r\n\t\t\t\t\t\"title\" : \"Apa Adanya\",\r\n\t\t\t\t\t\"thumbnailUrl\" : \"http:\\/\\/img.example\\/unsafe\\/50x50\\/top\\/http:\\/\\/cdn.example\\/srch_timewarner\\/music\\/srch_timewarner_A10302B0000003Q7CB.jpg\",\r\n\t\t\t\t\t\"subtitle\" : \"AB Three-AB Three\",\r\n\t\t\t\t\t\"type\" : \"SONG\"\r\n\t\t\t\t}, {\r\n\t\t\t\t\t\"id\" : \"srch_sonymusic_A10328E0006401674B\",\r\n\t\t\t\t\t\"title\" : \"Ashtrays and Heartbreaks\",\r\n\t\t\t\t\t\"thumbnailUrl\" : \"http:\\/\\/img.example\\/unsafe\\/50x50\\/top\\/http:\\/\\/cdn.example\\/srch_sonymusic\\/music\\/srch_sonymusic_A10328E0006401674B.jpg\",\r\n\t\t\t\t\t\"subtitle\" : \"Snoop Lion-Reincarnated (Deluxe Version)\",\r\n\t\t\t\t\t\"type\" : \"SONG\"\r\n\t\t\t\t}, {\r\n\t\t\t\t\t\"id\" : \"srch_sonymusic_A10301A0002961893Y\",\r\n\t\t\t\t\t\"title\" : \"Ashtrays and Heartbreaks\",\r\n\t\t\t\t\t\"thumbnailUrl\" : \"http:\\/\\/img.example\\/unsafe\\/50x50\\/top\\/http:\\/\\/cdn.example\\/srch_sonymusic\\/music\\/srch_sonymusic_A10301A0002961893Y.jpg\",\r\n\t\t\t\t\t\"subtitle\" : \"Snoop Lion\",\r\n\t\t\t\t\t\"type\" : \"SONG\"\r\n\t\t\t\t}\r\n\t\t\t],\r\n\t\t\t\"subtype\" : \"Search\",\r\n\t\t\t\"subtitle\" : \"See more songs\",\r\n\t\t\t\"type\" : \"PACKAGE\"\r\n\t\t}, {\r\n\t\t\t\"id\" : \"PLAYLIST\",\r\n\t\t\t\"total\" : 10,\r\n\t\t\t\"title\" : \"PLAYLISTS\",\r\n\t\t\t\"count\" : 5,\r\n\t\t\t\"items\" : [{\r\n\t\t\t\t\t\"id\" : \"QVVESU9fQnJlYWtvdXQgSGl0cyBPZiBCb2xseXdvb2RfMjAxNF9zcmNoX2JzYl9oaQ\",\r\n\t\t\t\t\t\"title\" : \"Breakout Hits Of Bollywood\",\r\n\t\t\t\t\t\"thumbnailUrl\" : \"http:\\/\\/img.example\\/unsafe\\/50x50\\/top\\/http:\\/\\/cdn.example\\/music\\/breakout-hits1-300x300.png\",\r\n\t\t\t\t\t\"type\" : \"PLAYLIST\"\r\n\t\t\t\t}, {\r\n\t\t\t\t\t\"id\" : \"QVVESU9fQXJ0aXN0IE9mIFRoZSBXZWVrOiBTdW5pZGhpIENoYXVoYW4gXzIwMTRfc3JjaF9ic2JfaGk\",\r\n\t\t\t\t\t\"title\" : \"Artist Of The Week: Sunidhi Chauhan\",\r\n\t\t\t\t\t\"thumbnailUrl\" : \"http:\\/\\/img.example\\/unsafe\\/50x50\\/top\\/http:\\/\\/cdn.example\\/music\\/artist-of-the-week-sunidhi-chauhan1-300x300new1.png\",\r\n\t\t\t\t\t\"type\" : \"PLAYLIST\"\r\n\t\t\t\t}, {\r\n\t\t\t\t\t\"id\" : \"srch_bsb_1424432235078\",\r\n\t\t\t\t\t\"title\" : \"Pranayam Manoharam Beauty\",\r\n\t\t\t\t\t\"thumbnailUrl\" : \"http:\\/\\/img.example\\/unsafe\\/50x50\\/top\\/http:\\/\\/cdn.example\\/music\\/Pranayam-Manoharam-Beauty-300x300.png\",\r\n\t\t\t\t\t\"type\" : \"PLAYLIST\"\r\n\t\t\t\t}, {\r\n\t\t\t\t\t\"id\" : \"srch_bsb_1419847381683\",\r\n\t\t\t\t\t\"title\" : \"Dazzling Divas\",\r\n\t\t\t\t\t\"thumbnailUrl\" : \"http:\\/\\/img.example\\/unsafe\\/50x50\\/top\\/http:\\/\\/cdn.example\\/music\\/deeps.jpg\",\r\n\t\t\t\t\t\"type\" : \"PLAYLIST\"\r\n\t\t\t\t}, {\r\n\t\t\t\t\t\"id\" : \"srch_bsb_1416380349747\",\r\n\t\t\t\t\t\"title\" : \"Adore You: Miley Cyrus\",\r\n\t\t\t\t\t\"thumbnailUrl\" : \"http:\\/\\/img.example\\/unsafe\\/50x50\\/top\\/http:\\/\\/cdn.example\\/music\\/adore-you-miley-cyrus-300x300.jpg\",\r\n\t\t\t\t\t\"type\" : \"PLAYLIST\"\r\n\t\t\t\t}\r\n\t\t\t],\r\n\t\t\t\"subtype\" : \"Search\",\r\n\t\t\t\"subtitle\" : \"See more playlists\",\r\n\t\t\t\"type\" : \"PACKAGE\"\r\n\t\t}\r\n\t],\r\n\t\"lang\" : \"en\"\r\n}\r\n";
            ItemData rmp = new ItemData();
            // One ItemData type serves both nesting levels, so its Items hold ItemData children.
            // Json.NET matches the lowercase JSON names to properties without regard to case by
            // default. Root-level fields are not copied into the result; only the items groups
            // are.
            ItemData rm = (ItemData)JsonConvert.DeserializeObject(str, typeof(ItemData));

            ModSearch ms = new ModSearch();

            // The literal has three groups, so the result holds three lists in album, song,
            // playlist order.
            foreach (ItemData r in rm.Items)
            {
                ModSearchList msl = new ModSearchList();
                msl.SearchId = r.Id;                
                msl.SearchSubtitle = r.Subtitle;
                msl.SearchSubtype = r.Subtype;
                msl.SearchTitle = r.Title;
                msl.SearchType = r.Type;
                // The bottom bar shows when a group has more results than were sent. Albums have
                // 36 > 5, songs 48 > 5 and playlists 10 > 5, so all three are true here; an equal
                // total and count would hide it.
                msl.IsBottomBarVisible = (r.Total > r.Count) ? true : false;
                // Each group in the literal sends five entries, which matches its count.
                foreach (ItemData s in r.Items)
                {
                    ModSearchListItem item = new ModSearchListItem();
                    item.Id = s.Id;
                    
                    // Album and playlist entries have no subtitle in the JSON, so only song rows
                    // get one from it.
                    item.Subtitle = s.Subtitle;
                    item.ThumbnailUrl = s.ThumbnailUrl;
                    item.Title = s.Title;
                    item.Type = s.Type;
                   
                    // Add relies on ModSearchList creating SearchItemData itself, since nothing
                    // here allocates it.
                    msl.SearchItemData.Add(item);
                }
                ms.SearchData.Add(msl);
            }
            // Success is set unconditionally because no request is made; malformed JSON would
            // throw from DeserializeObject before this line is reached.
            ms.ResponseStatus = true;

            return ms;
            

        }
    }
}

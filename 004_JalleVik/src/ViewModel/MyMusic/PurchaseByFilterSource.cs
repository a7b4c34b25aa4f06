/*
 * Fetches one page of music items for an incremental-loading list, using the rentals, downloads or
 * favorites query for those type strings and the playlist query for any other. Each call
 * overwrites the stored response, which returnData then exposes, so it should be read only after
 * GetPagedItems completes.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Linq;
using JalleVik.Utility;
using JalleVik.Api.DataClass;

namespace JalleVik.ViewModel.MyMusic
{
    public class PurchaseByFilterSource : IviewModel.IIncrementalSource<ItemData>
    {
        List<ItemData> viewallMusic;
        Api.DataClass.ItemData Data;
        int datacount;
        public object returnData()
        {
            return Data;
        }
        public PurchaseByFilterSource()
        {
            viewallMusic = new List<ItemData>();
        }
        public async Task<IEnumerable<ItemData>> GetPagedItems(int pageIndex, int pageSize, string type, string id, 
            CancellationToken token = default(CancellationToken), object parameter = null)
        {
            switch (type)
            {
                case "rentals":
                case "downloads":
                case "favorites":
                    // parameter must be a PrameterHelperGoSongList, and its Total is passed
                    // through to the query.
                    Data = await new ContentHelper().getRentalOrDownloadOrFavorites
                                  (type, pageIndex, pageSize, ((PrameterHelperGoSongList)parameter).Total);
                    if (Data != null && !Data.hasError)
                    {
                        if (Data.Total > 0)
                        {
                            datacount = Data.Total;
                            // Duplicate items are dropped by ItemData equality; an error response
                            // or a Total of zero yields null rather than an empty list.
                            return Data.Items.Distinct().ToList();
                        }
                    }
                    return null;
                default:
                    // Any other type string, including null, is sent to the playlist query with
                    // the parameter's lastmodified value.
                    Data = await new ContentHelper().getPlaylist(type, pageIndex, pageSize, ((PrameterHelperGoSongList)parameter).lastmodified);
                    if (Data != null && !Data.hasError)
                    {
                        if (Data.Total > 0)
                        {
                            datacount = Data.Total;
                            return Data.Items.Distinct().ToList();
                        }
                    }
                    return null;
            }
        }
    }
}

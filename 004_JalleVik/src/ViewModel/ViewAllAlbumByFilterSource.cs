/*
 * Supplies pages of ItemData for incremental loading, picking a ContentHelper call by the type
 * string and keeping the latest result for returnData. Callers get null instead of items when a
 * fetch fails or reports no total.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using JalleVik.Utility;
using JalleVik.Api.DataClass;

namespace JalleVik.ViewModel
{
    public class ViewAllAlbumByFilterSource : IviewModel.IIncrementalSource<ItemData>
    {
        List<ItemData> viewallMusic;
        ItemData Data;
        int datacount;
        /// <summary>
        /// Returns the wrapper from the most recent GetPagedItems call, even a failed one, or null
        /// before any call.
        /// </summary>
        public object returnData()
        {
            return Data;
        }

        public ViewAllAlbumByFilterSource()
        {
            viewallMusic = new List<ItemData>();
        }

        public async Task<IEnumerable<ItemData>> GetPagedItems(int pageIndex, int pageSize, string type, string id, CancellationToken token = default(CancellationToken), object parameter = null)
        {
            // Two type keys map to fixed listings that ignore id; any other type is passed with id
            // to getSonglist.
            switch (type)
            {
                case "bsb_artists":
                    Data = await new ContentHelper().getTrendingArtists(pageIndex, pageSize);
                    break;
                case "bsb_moods":
                    Data = await new ContentHelper().getMoods(pageIndex, pageSize);
                    break;
                default:
                    Data = await new ContentHelper().getSonglist(id, type, pageIndex, pageSize);
                    break;
            }

            // A result with Total 0 or with hasError set yields null, not an empty sequence.
            if (Data != null && !Data.hasError && Data.Total > 0)
            {
                datacount = Data.Total;
                return Data.Items;
            }
            else
            {
                return null;
            }
        }
    }
}

/*
 * Supplies song items page by page: each GetPagedItems call fetches one page by id and type, keeps
 * the response for returnData, and returns its distinct items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using JalleVik.Api.DataClass;
using JalleVik.Utility;

namespace JalleVik.ViewModel
{
    public class ViewAllMusicByFilterSource : IviewModel.IIncrementalSource<ItemData>
    {
        List<ItemData> viewallMusic;
        ItemData Data;
        /// <summary>
        /// Returns the latest GetPagedItems response, an empty ItemData if that call found nothing,
        /// or null before any call.
        /// </summary>
        public object returnData()
        {
            return Data;
        }
        int datacount;
        public ViewAllMusicByFilterSource()
        {
            this.viewallMusic = new List<ItemData>();
        }
        public async Task<IEnumerable<ItemData>> GetPagedItems(int pageIndex, int pageSize, string type, string id, CancellationToken token, object parameter)
        {
            // Reset first so that a failed or empty fetch leaves no stale page.
            this.Data = new ItemData() { };
            ItemData ViewAllContentProfile = await new ContentHelper().getSonglist(id, type, pageIndex, pageSize);
            if (ViewAllContentProfile != null && ViewAllContentProfile.hasError == false)
            {
                if (ViewAllContentProfile.Total > 0)
                {
                    this.datacount = ViewAllContentProfile.Total;
                    this.Data = ViewAllContentProfile;
                    return (ViewAllContentProfile.Items.Distinct().ToList());
                }

            }
            // Null, not an empty list, means an error, no response or a zero Total.
            return null;
        }

    }
}

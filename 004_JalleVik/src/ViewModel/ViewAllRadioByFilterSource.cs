/*
 * Supplies radio items page by page for incremental loading. Each call fetches one page from the
 * account API. It keeps the full response so returnData can expose it, and keeps the reported
 * total to send with the next request.
 */
namespace JalleVik.ViewModel
{
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Linq;
    using global::System.Text;
    using global::System.Threading.Tasks;
    using Api.DataClass;
    using Api.MethodClass;
    using global::DataBaseManager.HelperClass;
    using global::Windows.UI.Xaml.Controls;
    using global::Windows.UI.Xaml.Data;
    using Utility;
    using Windows.UI.Popups;
    using Windows.Foundation;
    using System.Threading;

    public class ViewAllRadioByFilterSource : IviewModel.IIncrementalSource<ItemData>
    {
        private List<ItemData> viewallMusic;

        /// <summary>
        /// Holds the most recent response; it is replaced on every call to GetPagedItems.
        /// </summary>
        private ItemData Data;
        /// <summary>
        /// Starts at 0 and takes Data.Total after each successful page; it is passed to the next
        /// getRadios call.
        /// </summary>
        private int datacount;

        public object returnData()
        {
            return Data;
        }

        public ViewAllRadioByFilterSource()
        {
            this.viewallMusic = new List<ItemData>();
        }

        public async Task<IEnumerable<ItemData>> GetPagedItems(int pageIndex, int pageSize, string type, string id, CancellationToken token, object parameter)
        {

            Data = new ItemData();
            // A linked token source lets cancelling the caller's token cancel the request.
            Data = await (new Account()).getRadios(AppSetting.UserProfile.Token, AppSetting.UserProfile.Uid, AppSetting.UserLanguage, pageSize, pageIndex, this.datacount, "", CancellationTokenSource.CreateLinkedTokenSource(token));

            // Returns null, not an empty sequence, when the response has an error or a total of
            // zero.
            if (!Data.hasError && Data.Total > 0)
            {
                this.datacount = Data.Total;
                return Data.Items;
            }
            return null;
        }
    }
}

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading;
using System.Threading.Tasks;
using JalleVik.Api;
using JalleVik.Utility;
using Windows.ApplicationModel;
using Windows.Foundation;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Data;

namespace JalleVik.ViewModel
{
    /// <summary>
    /// Base of the page view models. A page calls Init(this) once; Init starts with Initialize,
    /// which gives the view model its navigationHelper. Distroy, the last step of each SaveState,
    /// lets the view model drop what it loaded when the page leaves the back stack.
    /// </summary>
    public abstract class IviewModel : ModelBase
    {
        private CancellationTokenSource tokenSource = new CancellationTokenSource();

        public NavigationHelper navigationHelper;

        /// <summary>
        /// Passed to the paged lists; cancelled when the page's data is dropped.
        /// </summary>
        public CancellationToken Token
        {
            get { return tokenSource.Token; }
        }

        public bool isInDesignMode
        {
            get { return DesignMode.DesignModeEnabled; }
        }

        public abstract void Init(Page page);

        public abstract void ClearCache();

        protected void Initialize(Page page)
        {
            navigationHelper = new NavigationHelper(page);
        }

        public void Distroy()
        {
            ClearCache();
            if (!isInDesignMode && navigationHelper.CanClearCache)
            {
                tokenSource.Cancel();
                tokenSource = new CancellationTokenSource();
            }
        }

        /// <summary>
        /// One page of a list: GetPagedItems returns the items of page pageIndex (from 0), or null
        /// when there are no more; returnData is the whole last response (totals, status).
        /// </summary>
        public interface IIncrementalSource<T>
        {
            Task<IEnumerable<T>> GetPagedItems(int pageIndex, int pageSize, string type, string id, CancellationToken token, object parameter);

            object returnData();
        }

        /// <summary>
        /// A list that the list view fills page by page from a new TSource. After each page,
        /// pageLoaded gets the source's returnData(); loadingChanged gets true while a page loads.
        /// Paging stops when a page brings no items or the token is cancelled.
        /// </summary>
        public class IncrementalLoadingCollection<TSource, T> : ObservableCollection<T>, ISupportIncrementalLoading
            where TSource : IIncrementalSource<T>, new()
        {
            private readonly TSource source = new TSource();
            private readonly CancellationToken token;
            private readonly object parameter;
            private readonly int pageSize;
            private readonly string type;
            private readonly string id;
            private readonly Action<object, object> pageLoaded;
            private readonly Action<object, bool> loadingChanged;
            private int pageIndex;
            private bool hasMoreItems = true;

            public IncrementalLoadingCollection(CancellationToken token, object parameter, int pageSize, string type, string id,
                Action<object, object> pageLoaded, Action<object, bool> loadingChanged)
            {
                this.token = token;
                this.parameter = parameter;
                this.pageSize = pageSize;
                this.type = type;
                this.id = id;
                this.pageLoaded = pageLoaded;
                this.loadingChanged = loadingChanged;
            }

            public bool HasMoreItems
            {
                get { return hasMoreItems && !token.IsCancellationRequested; }
            }

            public IAsyncOperation<LoadMoreItemsResult> LoadMoreItemsAsync(uint count)
            {
                return LoadPage().AsAsyncOperation();
            }

            private async Task<LoadMoreItemsResult> LoadPage()
            {
                uint added = 0;
                if (loadingChanged != null)
                    loadingChanged(this, true);
                try
                {
                    IEnumerable<T> items = await source.GetPagedItems(pageIndex++, pageSize, type, id, token, parameter);
                    if (items != null)
                    {
                        foreach (T item in items)
                        {
                            Add(item);
                            added++;
                        }
                    }
                    hasMoreItems = added > 0;
                    if (pageLoaded != null)
                        pageLoaded(this, source.returnData());
                }
                finally
                {
                    if (loadingChanged != null)
                        loadingChanged(this, false);
                }
                return new LoadMoreItemsResult() { Count = added };
            }
        }
    }
}

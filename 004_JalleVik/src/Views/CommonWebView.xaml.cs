/*
 * Loads a URL handed in as the navigation parameter into a WebView and watches where the WebView
 * ends up to decide what to do next. The request is signed with an HMAC-SHA1 of "GET" plus the
 * URL's path, keyed by the user's token. NavigationStarting records when each URL first started
 * and NavigationCompleted uses that to report load time. Marker pages (success.html, bsyext=1,
 * downloading.html, skip.html) trigger a subscription refresh or a purchased-song download and
 * start a one-second timer that goes back a few ticks later. OnNavigatedFrom tears down the
 * WebView and timer and, for downloads, passes the outcome to a PurchaseList destination.
 */
using DataBaseManager.HelperClass;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices.WindowsRuntime;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Navigation;
using Windows.UI.ViewManagement;
using JalleVik.ViewModel;
using JalleVik.Api.DataClass;
using JalleVik.Api.MethodClass;
using JalleVik.Utility;
using JalleVik.Views.MyMusic;
using Windows.Storage.Streams;
using Windows.Security.Cryptography;
using Windows.Security.Cryptography.Core;
using System.Threading.Tasks;

namespace JalleVik.Views
{
    public sealed partial class CommonWebView : Page
    {
        JalleVik.ViewModel.CommonWebView _viewmodel;
        /// <summary>
        /// Set to true by WebViewCyvilio_Loaded and not reset anywhere here; loadData waits on it
        /// before navigating.
        /// </summary>
        private bool WebviewLoaded = false;
        PrameterHelperWebView parameter;
        /// <summary>
        /// Maps a URL string to the time its first NavigationStarting was seen; nulled in
        /// OnNavigatedFrom, so both handlers check for null.
        /// </summary>
        Dictionary<string, DateTime> navigationurls;
        DispatcherTimer successTimer;
        bool IsSuccess = false;
        /// <summary>
        /// Tick counter for successTimer; reset to 1 before each Start, so ticks see 1, 2, then 3,
        /// and the go-back happens on the third tick, about three seconds after Start.
        /// </summary>
        int waitForSuccess = 1;
        /// <summary>
        /// Last song for which a purchase download was started, so a repeat success.html for the
        /// same song does not download it again.
        /// </summary>
        string songid;

        public CommonWebView()
        {
            this.InitializeComponent();
            _viewmodel = (JalleVik.ViewModel.CommonWebView)this.DataContext;
            _viewmodel.Init(this);
        }

        /// <summary>
        /// Invoked when this page is about to be displayed in a Frame.
        /// </summary>
        /// <param name="e">Event data that describes how this page was reached.
        /// This parameter is typically used to configure the page.</param>
        protected override void OnNavigatedTo(NavigationEventArgs e)
        {

            parameter = (PrameterHelperWebView)e.Parameter;

            // Only a non-empty Tag causes Title to be copied onto this page's Tag and Name.
            if (!string.IsNullOrEmpty(parameter.Tag))
            {
                this.Tag = parameter.Title;
                this.Name = parameter.Title;
            }
            IsSuccess = false;
            waitForSuccess = 1;
            // A fresh timer is built on every visit; Start is only called from NavigationCompleted
            // when a marker page loads.
            successTimer = new DispatcherTimer();
            successTimer.Interval = new TimeSpan(0, 0, 1);
            successTimer.Tick += delegate (object ss, object ee)
            {
                if (waitForSuccess >= 3)
                {
                    successTimer.Stop();
                    _viewmodel.navigationHelper.GoBack();
                    successTimer = null;
                }
                waitForSuccess++;
            };

            navigationurls = new Dictionary<string, DateTime>();

            _viewmodel.navigationHelper.OnNavigatedTo(e);
            loadData();
        }

        /// <summary>
        /// Same counting rule as the tick delegate above: stop and go back once the counter reaches
        /// 3.
        /// </summary>
        private void sl(object ss, object ee)
        {
            if (waitForSuccess >= 3)
            {
                successTimer.Stop();
                _viewmodel.navigationHelper.GoBack();
                successTimer = null;
            }
            waitForSuccess++;
        }


        private async void loadData()
        {
            // Polls every 10 ms until the WebView's Loaded event has fired, so navigation is only
            // issued after the control has loaded.
            while (WebviewLoaded == false)
                await Task.Delay(10);

            if (!string.IsNullOrEmpty(AppSetting.UserProfile.Token) && !string.IsNullOrEmpty(AppSetting.UserProfile.Uid))
            {
                string nurl = "";
                if ((parameter.URL.ToLower().Contains("http://") || parameter.URL.ToLower().Contains("https://")) && parameter.URL.ToLower().Contains("/music"))
                {
                    string[] urlarry = parameter.URL.Split(new string[] { "/music" }, StringSplitOptions.RemoveEmptyEntries);
                    nurl = "/music" + urlarry[1];
                }
                else
                {
                    nurl = parameter.URL;
                }
              
                // The signature is Base64(HMAC-SHA1(key = UTF-8 token, message = "GET" + path)).
                MacAlgorithmProvider HmacSha1Provider = MacAlgorithmProvider.OpenAlgorithm(MacAlgorithmNames.HmacSha1);
                IBuffer buff = CryptographicBuffer.ConvertStringToBinary("GET" + nurl, BinaryStringEncoding.Utf8);
                IBuffer keyBuffer = CryptographicBuffer.ConvertStringToBinary(AppSetting.UserProfile.Token, BinaryStringEncoding.Utf8);
                string signature = CryptographicBuffer.EncodeToBase64String(CryptographicEngine.Sign(HmacSha1Provider.CreateKey(keyBuffer), buff));

                Windows.Web.Http.HttpRequestMessage httpRequestMessage = new Windows.Web.Http.HttpRequestMessage();
                // The full URL is requested, while only its path was signed.
                httpRequestMessage.RequestUri = new Uri(parameter.URL);
                // Header value is "uid:signature".
                httpRequestMessage.Headers.Add("x-bsy-utkn", AppSetting.UserProfile.Uid + ":" + signature);
                WebViewCyvilio.NavigateWithHttpRequestMessage(httpRequestMessage);

            }
        }

        private async void WebViewCyvilio_NavigationCompleted(WebView sender, WebViewNavigationCompletedEventArgs args)
        {
            if (args.Uri == null)
                return;

            WebViewCyvilio.Visibility = Windows.UI.Xaml.Visibility.Visible;
            int tottime = 0;
            // Load time is measured from the first start ever recorded for this URL, and stays 0
            // if no start was recorded.
            if (navigationurls != null && navigationurls.ContainsKey(args.Uri.ToString()))
            {
                TimeSpan tdiff = DateTime.Now.Subtract(navigationurls[args.Uri.ToString()]);
                tottime = (int)tdiff.TotalMilliseconds;
            }

            if (args.IsSuccess)
            {
                WebViewProgressRing.IsActive = false;

                AnalyticHelper.SetWebPageLoaded(args.Uri.ToString(), tottime);
                // The ring stays active on success.html while the follow-up work for the tag runs.
                if (args.Uri.ToString().Contains("success.html"))
                {
                    WebViewProgressRing.IsActive = true;
                    // Case-insensitive match here, unlike the exact "Buy" and "Download" checks
                    // below.
                    if (string.Equals(parameter.Tag, "SUBSCRIPTION", StringComparison.OrdinalIgnoreCase))
                    {
                        SubscriptionDataPackList result = await new UserContent().getPacks(AppSetting.UserProfile.Token, AppSetting.UserProfile.Uid,AppSetting.UserLanguage,new System.Threading.CancellationTokenSource());
                        // Only a successful response is saved and starts the go-back timer;
                        // otherwise the page stays where it is.
                        if (result.ResponseStatus)
                        {
                            result.LastUpdated = "Last updated at " + DateTime.Now.ToString();
                            await AppSetting.SaveSubscriptionDataPackList(result);
                            waitForSuccess = 1;
                            if (successTimer != null)
                                successTimer.Start();
                        }
                    }
                    else if (parameter.Tag == "Buy")
                    {
                        waitForSuccess = 1;
                        // A null timer means the page has already been left, so the download is
                        // not started.
                        if (successTimer == null)
                            return;
                        successTimer.Start();

                        var bar = StatusBar.GetForCurrentView();
                        if(string.IsNullOrEmpty(this.songid) || this.songid != this.parameter.SongId)
                        {
                            this.songid = this.parameter.SongId;
                            bar.ProgressIndicator.Text = "Purchased song downloading.....";
                            await bar.ProgressIndicator.ShowAsync();
                            int status = await new ContentHelper().GetSubscriptionAndDownload(null, this.parameter.SongId.ToString(), false, "WEB_VIEW", "SONG", this.songid, "PURCHASED");

                            // The progress text is cleared only for status 0 or 1; any other
                            // status leaves it showing.
                            if (status == 0 || status == 1)
                            {
                                bar.ProgressIndicator.Text = string.Empty;
                                await bar.ProgressIndicator.HideAsync();
                            }
                        }
                        bar = null;
                    }
                }
                else if (args.Uri.ToString().Contains("bsyext=1"))
                {
                    // IsSuccess is read in OnNavigatedFrom and passed to PurchaseList.
                    IsSuccess = true;
                    waitForSuccess = 1;
                    if (successTimer != null)
                        successTimer.Start();
                }
                else if (args.Uri.ToString().Contains("downloading.html"))
                {
                    // downloading.html only counts when the page was opened with the "Download"
                    // tag.
                    if (parameter.Tag != "Download")
                        return;

                    IsSuccess = true;
                    waitForSuccess = 1;
                    if (successTimer != null)
                        successTimer.Start();
                }
                else if (args.Uri.ToString().Contains("skip.html"))
                {
                    // Unlike the other cases, waitForSuccess is not reset here, so the go-back
                    // fires after whatever ticks remain.
                    if (successTimer != null)
                        successTimer.Start();
                }
            }
            else
            {
                WebViewProgressRing.IsActive = false;
                // Failed loads report the WebErrorStatus with a load time of 0.
                AnalyticHelper.SetWebPageFailed(args.Uri.ToString(), 0, (int)args.WebErrorStatus);
            }
        }

        private void WebViewCyvilio_NavigationStarting(WebView sender, WebViewNavigationStartingEventArgs args)
        {
            // The ring is activated even when the URI is null.
            WebViewProgressRing.IsActive = true;
            if (args.Uri == null)
                return;

            // Only the first start time per URL is kept, so redirects back to a seen URL do not
            // restart its clock.
            if(navigationurls!=null && !navigationurls.ContainsKey(args.Uri.ToString()))
                navigationurls.Add(args.Uri.ToString(), DateTime.Now);


        }

        private void WebViewCyvilio_Loaded(object sender, RoutedEventArgs e)
        {
            WebviewLoaded = true;
        }

        /// <summary>
        /// Invoked when this page is no longer displayed.
        /// </summary>
        /// <param name="e">Event data that describes how this page was reached.
        /// This parameter is typically used to configure the page.</param>
        protected override void OnNavigatedFrom(NavigationEventArgs e)
        {
            _viewmodel.navigationHelper.OnNavigatedFrom(e);
            // Nulling this stops both handlers from recording or reading timings after leaving.
            navigationurls = null;
            WebViewCyvilio.Stop();            
            WebViewCyvilio.Visibility = Windows.UI.Xaml.Visibility.Collapsed;
            // Stopped and dropped so a pending go-back cannot fire from another page and a late
            // success page cannot start it; OnNavigatedTo makes a fresh one on the next visit.
            if (successTimer != null)
            {
                successTimer.Stop();
                successTimer = null;
            }

            // For downloads, the result and song id are handed to the destination page only when
            // it is a PurchaseList.
            if (parameter.Tag == "Download")
            {
                PurchaseList pl = e.Content as PurchaseList;
                if (pl != null)
                {
                    pl.IsSuccess = this.IsSuccess;
                    pl.SongID = parameter.SongId;
                }

            }
        }
    }
}

/*
 * Lets the user pick one regional music language from a list, save it to the account and then go
 * through a three-page tour. The constructor queues loading of the list on the dispatcher and
 * binds it as the page's DataContext. Taps in the list toggle the IsSelected flags on the bound
 * items and record the choice in seletedData. Both app bar buttons send AppSetting.WnsUrl when it
 * is set, refresh dashboard and subscription data, and swap the app bar for the tour, but only the
 * tick button posts the language choice. Skipping the tour leaves for a profile page or for a new
 * root frame.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Windows.UI.Core;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media.Animation;
using Windows.UI.Xaml.Navigation;
using Windows.UI.Xaml.Media;
using DataBaseManager.HelperClass;
using Windows.UI.Popups;
using Windows.UI;
using JalleVik.Api.MethodClass;
using JalleVik.Api.DataClass;
using Windows.UI.Xaml.Controls.Primitives;
using JalleVik.Utility;


namespace JalleVik.Views
{
    public sealed partial class RegionalMusic : Page
    {
        /// <summary>
        /// Filled from GetRegionalMusicList and narrowed by removedata. The same list object
        /// becomes the DataContext, so the items whose flags languageList_SelectionChanged changes
        /// are the bound ones.
        /// </summary>
        List<DropdownData> data;
        public DropdownData seletedData { get; set; }

        public RegionalMusic()
        {
            this.InitializeComponent();
            // The returned operation is not awaited, so this block runs after the constructor
            // returns. Until it does, data is null.
            this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                PbLoader.Visibility = Windows.UI.Xaml.Visibility.Visible;
                data = new List<DropdownData>();
                tick.Icon = new BitmapIcon { UriSource = new Uri("ms-appx:///Assets/footer/tick.png") };
                cancel.Icon = new BitmapIcon { UriSource = new Uri("ms-appx:///Assets/footer/cross.png") };
                // Passes the profile's current language choices, so the list can reflect what is
                // already saved.
                data = new DropdownData().GetRegionalMusicList(AppSetting.UserProfile.SelectedContentLangs, AppSetting.UserProfile.ContentLang);
                removedata();
                PbLoader.Visibility = Windows.UI.Xaml.Visibility.Collapsed;
                
            });




        }

        /// <summary>
        /// Invoked when this page is about to be displayed in a Frame.
        /// </summary>
        /// <param name="e">Event data that describes how this page was reached.
        /// This parameter is typically used to configure the page.</param>
        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
           
            base.OnNavigatedTo(e);
            
        }

        protected override void OnNavigatedFrom(NavigationEventArgs e)
        {
            base.OnNavigatedFrom(e);
        }

        private async void AppBarButton_Click(object sender, RoutedEventArgs e)
        {
            if((AppSetting.UserProfile != null) && (!(string.IsNullOrEmpty(AppSetting.WnsUrl))))
            {
               ProfileData _profile = await new Account().postProfile(AppSetting.UserProfile.Token, AppSetting.UserProfile.Uid, AppSetting.WnsUrl, null, null, null, null, null, null, new CancellationTokenSource());
            }
            appBar.IsEnabled = false;
            PbLoader.Visibility = Windows.UI.Xaml.Visibility.Visible;
            
            // Tick and cancel share this handler and are told apart by their x:Name. Cancel skips
            // straight to the refresh steps.
            if ((sender as AppBarButton).Name == "tick")
            {
                if (seletedData!=null && !string.IsNullOrEmpty(seletedData.ValueData))
                {
                    ProfileData _profile = await new Account().postProfile(AppSetting.UserProfile.Token, AppSetting.UserProfile.Uid, null, null, seletedData.ValueData, null, null, null, null, new CancellationTokenSource());
                    if (_profile.ResponseStatus)
                    {
                        AppSetting.UserProfile.SelectedContentLangs = new List<string>();
                        // Stores only the first language the server returns, so at most one is
                        // kept locally.
                        AppSetting.UserProfile.SelectedContentLangs.Add(_profile.SelectedContentLangs[0]);
                        // Assigns the edited profile back through AppSetting.UserProfile rather
                        // than only changing it in place.
                        AppSetting.UserProfile = AppSetting.UserProfile;
                    }
                    


                }
                else if( seletedData !=null && string.IsNullOrEmpty(seletedData.ValueData))
                {
                   var afterCancel = await new Account().postProfile(AppSetting.UserProfile.Token, AppSetting.UserProfile.Uid, null, null, null, null, null, null, null, new CancellationTokenSource());
                   if (afterCancel.ResponseStatus)
                   {
                       AppSetting.UserProfile.SelectedContentLangs = new List<string>();
                       AppSetting.UserProfile = AppSetting.UserProfile;
                   }

                    
                }
               
                


            }
            // Runs for both buttons, after any language change has been posted, so the dashboard
            // is built from the updated profile.
            await new ContentHelper().setDashboardData(true);
            var abc = await new Account().getMusicSubscriptionStatus(AppSetting.UserProfile.Token, AppSetting.UserProfile.Uid, new CancellationTokenSource());
            SubscriptionData _subscription = abc;
            if (_subscription.ResponseStatus)
            {
                 AppSetting.SubscriptionData = _subscription;

            }
            appBar.IsEnabled = true;
            PbLoader.Visibility = Windows.UI.Xaml.Visibility.Collapsed;
            // The app bar is hidden and the tour shown. skipButton_Tapped reverses this.
            appBar.Visibility = Windows.UI.Xaml.Visibility.Collapsed;
            appTour.Visibility = Windows.UI.Xaml.Visibility.Visible;

        }

        private void languageList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Setting SelectedIndex to -1 at the end raises this event again with -1, which this
            // check ignores.
            if ((sender as ListView).SelectedIndex !=-1)
            {
                seletedData = (sender as ListView).SelectedItem as DropdownData;

                var style = data.Where(x => x.ValueData == seletedData.ValueData).FirstOrDefault();
                if (!seletedData.IsSelected)
                {
                    // The predicate assigns false and returns false, so Find visits every item and
                    // clears each flag before one is set.
                    data.Find(y => y.IsSelected = false);
                    style.IsSelected = true;
                }
                else
                {
                    // Tapping the flagged item again unselects it. For example, tapping A twice
                    // leaves no item flagged and seletedData empty, so tick takes the clearing
                    // branch.
                    seletedData = new DropdownData();
                    style.IsSelected = false;
                }
               
            }
            // Clearing the ListView selection lets the same row be tapped again. The choice is
            // shown only through the IsSelected flags.
            languageList.SelectedIndex = -1;
        }


        public void removedata()
        {
            // Keeps only the items whose IsDisabled is true, then binds the result.
            data = data.Select(item => item).Where(x => x.IsDisabled).ToList();
            DataContext = data;
        }

        private void GoToProfile(ProfileData data)
        {
            // Navigate returns false when navigation fails, and this turns that into an exception.
            var success = Frame.Navigate(typeof(Views.DefaultProfile), data);
            if (!success)
            {
                throw new Exception("Failed to Language");
            }
        }


        private void FlipView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The three dots are written together, so one null check guards all three writes.
            if (eclipse3 == null) return;
            // The dot of the tour page shown is full, the others faint.
            int index = (sender as FlipView).SelectedIndex;
            eclipse1.Opacity = index == 0 ? 1 : 0.4;
            eclipse2.Opacity = index == 1 ? 1 : 0.4;
            eclipse3.Opacity = index == 2 ? 1 : 0.4;
        }

        private void skipButton_Tapped(object sender, TappedRoutedEventArgs e)
        {
            // The carrier is compared lowercased against a fixed name, and a phone number is also
            // required.
            if (AppSetting.UserProfile.Carrier != null && AppSetting.UserProfile.Carrier.ToLower() == "airtel" && AppSetting.UserProfile.Msisdn !=null)
            {
                // Cleared after navigating, since the navigation itself pushes this page.
                GoToProfile(AppSetting.UserProfile);
                Frame.BackStack.Clear();
            }
            else
            {
                // A fresh Frame replaces the window's content, so the old navigation history is
                // dropped. Its Content is still null, so the navigation below always runs.
                Frame rootFrame = new Frame();
                Window.Current.Content = rootFrame;
                new AppSetting().FirstTime = false;
                if (rootFrame.Content == null)
                {
                    var success = rootFrame.Navigate(typeof(Views.mainFrame), null);
                    if (!success)
                    {
                        throw new Exception("Failed to Dashboard");
                    }
                }
            }
            Task.Delay(500);
            // Restores the page to its list-and-app-bar state for when it is shown again.
            appTour.Visibility = Visibility.Collapsed;
            appBar.Visibility = Visibility.Visible;
            appBar.IsEnabled = true;
        }
    }
}

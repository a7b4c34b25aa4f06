/*
 * Shows a popup listing the user's playlists so one can be picked as a target or a new one
 * created. The constructor either binds a list passed in through the parameter (initialize) or
 * fetches playlists from the service (loaddata). When the parameter's Visibility is "true", both
 * paths put two entries from the user's collection at the top. Choices go back through the Result
 * event: a background tap cancels, and a button reports its tagged item or "create".
 */
using DataBaseManager.HelperClass;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Threading.Tasks;
using JalleVik.Api.DataClass;
using JalleVik.Utility;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Navigation;



namespace JalleVik.Controls.PopupItems
{
    public sealed partial class AddToPlaylist : UserControl
    {

      
        public event EventHandler<IPopupResult> Result;
        public AddToPlaylist(PrameterHelperPlaylist collection)
        {
            this.InitializeComponent();
            title.Text = collection.Title;

            // Visibility is compared as a string: only "false" shows the create-playlist button,
            // while "true", null or any other value hides it.
            if (collection.Visibility=="false")
            {
                CreatePlalist.Visibility = Windows.UI.Xaml.Visibility.Visible;
            }
            else
                CreatePlalist.Visibility = Windows.UI.Xaml.Visibility.Collapsed;
            // Preloaded Data skips the playlist request; both async methods are started without
            // being awaited, so the constructor returns before the list is filled.
            if (collection.Data != null)
            {
                initialize(collection);
            }
            else
            {
                loaddata(collection);  
            }
           
        }

        public async void initialize(PrameterHelperPlaylist collection)
        {
            loading.Visibility = Windows.UI.Xaml.Visibility.Visible;
            if (collection.Visibility=="true")
            {
               var coll=  await loadcollection();
               if (coll != null)
               {
                   // Both inserts go to index 0, so coll[0] ends up first and coll[2] second; for
                   // example, [A,B,C] put in front of [P] gives [A,C,P]. The collection needs at
                   // least three items.
                   collection.Data.Items.Insert(0, coll[2]);          collection.Data.Items.Insert(0, coll[0]);
               }
              
            }
            playlist.ItemsSource = collection.Data.Items;
            loading.Visibility = Windows.UI.Xaml.Visibility.Collapsed;
        }

        public async void loaddata(PrameterHelperPlaylist param)
        {
            loading.Visibility = Windows.UI.Xaml.Visibility.Visible;
            Api.DataClass.ItemData data = await new Api.MethodClass.UserContent().getPlaylists(AppSetting.UserProfile.Token, AppSetting.UserProfile.Uid, AppSetting.UserLanguage, 50, 0, 0, "", new System.Threading.CancellationTokenSource());
            if (param.Visibility == "true")
            {
                var coll = await  loadcollection();
                // Collection entries are merged only when the playlist request also succeeded.
                if (coll != null && data.ResponseStatus)
                {
                    data.Items.Insert(0, coll[2]);
                    data.Items.Insert(0, coll[0]);
                }
            }
            // On a failed response the list stays unbound and nothing is saved, but the loading
            // indicator is still hidden below.
            if (data.ResponseStatus)
            {
              playlist.ItemsSource = data.Items;
              await new MyMusicHelper().SaveMyPlaylist(data);
			}
			
			 loading.Visibility = Windows.UI.Xaml.Visibility.Collapsed;
          
        }


        /// <summary>
        /// Returns the collection items on success and null otherwise, which both callers check
        /// before indexing.
        /// </summary>
        public async Task<List<ItemData>> loadcollection()
        {
            Api.DataClass.ItemData data = await new Api.MethodClass.UserContent().getCollection(AppSetting.UserProfile.Token, AppSetting.UserProfile.Uid,
                AppSetting.UserLanguage, new System.Threading.CancellationTokenSource());

            if (data.ResponseStatus)
            {
                return data.Items;
            }
            else
                return null;
        }

        /// <summary>
        /// Close
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Grid_Tapped(object sender, TappedRoutedEventArgs e)
        {
            if (Result != null)
            {
                Result(this, new IPopupResult(IPopupResultType.Cancel));
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Each button's Tag is either the string "create" or the playlist ItemData bound to
            // it, and that item is passed back as the result payload.
            string type = (sender as Button).Tag.ToString();

            if (type=="create")
            {
                Result(this, new IPopupResult(IPopupResultType.Selected, "create"));
            }
            else
            {
                Result(this, new IPopupResult(IPopupResultType.Selected, (sender as Button).Tag as ItemData));
            }

           
        }
      
    }
}

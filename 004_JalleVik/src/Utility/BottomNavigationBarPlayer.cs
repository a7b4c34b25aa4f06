/*
 * Builds a black command bar for the player screen whose buttons all raise one command event,
 * carrying the clicked button and its Tag string, for the host to act on. The constructor creates
 * every button and routes each Click through Execute, and the public methods then adjust that
 * fixed set. The like button toggles and saves the song's like state, and the hello-tune button
 * appears only for one carrier when the re-fetched song has tunes. ResetPlayerAndQueueOption swaps
 * between the song button set and the queue button set, and ResetPlayerSelection disables the
 * button that matches the page named by the caller.
 */
using DataBaseManager.HelperClass;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Text;
using System.Threading.Tasks;
using Windows.ApplicationModel.Resources;
using Windows.Storage;
using Windows.UI;
using Windows.UI.Popups;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;
using JalleVik.Api.DataClass;

namespace JalleVik.Utility
{
    public class BottomNavigationBarPlayer : CommandBar
    {
        private AppBarButton likeButton;
        private AppBarButton helloTuneButton;
        private AppBarButton buyButton;
        private AppBarButton addToPlaylistButton;

        private  AppBarButton deleteAllSong;
       
        private AppBarButton addQueueToPlaylist;
        private AppBarButton addPlaylistToQueue;

        private AppBarButton songInfoButton;
      
        private AppBarButton shareInfoButton;
        /// <summary>
        /// Raised with the clicked button as sender and its Tag, such as "Buy" or "Unlike", as the
        /// argument. Listeners tell the buttons apart by these Tag strings, so changing a Tag
        /// changes what they receive.
        /// </summary>
        public event EventHandler<string> command;
        #region public

        /// <summary>
        /// Flips the song's Liked flag and makes the button match the new value, then saves the
        /// song. A song that was not liked becomes liked, and the button turns red with the Unlike
        /// icon, Tag and label. A null song changes nothing.
        /// </summary>
        public void manageLikeVisbility(ItemData currentSong)
        {
            if (currentSong != null)
            {
                if (currentSong.Liked == false)
                {
                    currentSong.Liked = true;
                    likeButton.Icon = new BitmapIcon() { UriSource = new Uri("ms-appx:///Assets/footer/Unlike.png") };
                    // The Tag switches along with the icon, so the next click sends "Unlike"
                    // instead of "Like".
                    likeButton.Tag = "Unlike";
                    likeButton.Background = new SolidColorBrush(Colors.Red);
                    likeButton.Label = ResourceLoader.GetForCurrentView("Resources").GetString("AppBarUnlikeButton");

                }
                else
                {
                    currentSong.Liked = false;
                    likeButton.Icon = new BitmapIcon() { UriSource = new Uri("ms-appx:///Assets/footer/like.png") };
                    likeButton.Tag = "Like";
                    likeButton.Background = new SolidColorBrush(Colors.Transparent);
                    likeButton.Label = ResourceLoader.GetForCurrentView("Resources").GetString("AppBarLikeButton");


                }
                // Runs after either branch, so every toggle on a non-null song is persisted.
                new ContentHelper().UpdateSong(currentSong);
            }
        }



        /// <summary>
        /// Shows the stored like state, background included, without changing or saving the song.
        /// </summary>
        public void getLikeVisbility(ItemData currentSong)
        {
            if (currentSong != null)
            {
                if (currentSong.Liked)
                {
                    likeButton.Icon = new BitmapIcon() { UriSource = new Uri("ms-appx:///Assets/footer/Unlike.png") };
                    likeButton.Tag = "Unlike";
                    likeButton.Background = new SolidColorBrush(Colors.Red);
                    likeButton.Label = ResourceLoader.GetForCurrentView("Resources").GetString("AppBarUnlikeButton");

                }
                else
                {

                    likeButton.Icon = new BitmapIcon() { UriSource = new Uri("ms-appx:///Assets/footer/like.png") };
                    likeButton.Tag = "Like";
                    likeButton.Background = new SolidColorBrush(Colors.Transparent);
                    likeButton.Label = ResourceLoader.GetForCurrentView("Resources").GetString("AppBarLikeButton");


                }
            }

        }

        /// <summary>
        /// Re-fetches the song by Id. Only for carrier "taltanex", compared after ToLower so
        /// "Taltanex" also matches, does it show the button and return the first tune, and only
        /// when the fetch succeeded and the list has entries. Every other case collapses the button
        /// and returns null. A null song returns null without touching the button.
        /// </summary>
        public async Task<HelloTuneData> manageHelloTuneVisibility(ItemData currentSong)
        {

            if (currentSong != null)
            {
                // Only the local parameter is reassigned to the fetched copy; the caller's
                // reference still points to the object it passed.
                currentSong = await new ContentHelper().getSong(currentSong.Id);
                // Carrier is null-checked first so ToLower is never called on null.
                if (AppSetting.UserProfile.Carrier != null && AppSetting.UserProfile.Carrier.ToLower() == "taltanex")
                {
                    // A successful response with an empty or null tune list hides the button, as a
                    // failed one does.
                    if (currentSong.ResponseStatus)
                    {
                        if (currentSong.Hellotunes != null && currentSong.Hellotunes.Count != 0)
                        {
                            helloTuneButton.Visibility = Windows.UI.Xaml.Visibility.Visible;
                            return currentSong.Hellotunes[0];
                        }
                        helloTuneButton.Visibility = Windows.UI.Xaml.Visibility.Collapsed;
                    }
                    else
                    {
                        helloTuneButton.Visibility = Windows.UI.Xaml.Visibility.Collapsed;
                    }

                }
                else
                {
                    helloTuneButton.Visibility = Windows.UI.Xaml.Visibility.Collapsed;
                }
                return null;

            }
            return null;
        }

        /// <summary>
        /// Index 0 shows the song buttons (buy, add to playlist, like, song info, share) and hides
        /// the three queue buttons, and index 1 does the reverse. Any other index leaves everything
        /// as it was. The hello-tune button is left alone in both cases, so it keeps whatever
        /// manageHelloTuneVisibility set.
        /// </summary>
        public void ResetPlayerAndQueueOption(int index)
        {
            switch (index)
            {
                case 0:
                    deleteAllSong.Visibility = Windows.UI.Xaml.Visibility.Collapsed;
                    addQueueToPlaylist.Visibility = Windows.UI.Xaml.Visibility.Collapsed;
                    addPlaylistToQueue.Visibility = Windows.UI.Xaml.Visibility.Collapsed;
                    buyButton.Visibility = Windows.UI.Xaml.Visibility.Visible;
                    addToPlaylistButton.Visibility = Windows.UI.Xaml.Visibility.Visible;
                    likeButton.Visibility = Windows.UI.Xaml.Visibility.Visible;
                    songInfoButton.Visibility = Windows.UI.Xaml.Visibility.Visible;                  
                    shareInfoButton.Visibility = Windows.UI.Xaml.Visibility.Visible;
                    break;
                case 1:
                    deleteAllSong.Visibility = Windows.UI.Xaml.Visibility.Visible;
                    addQueueToPlaylist.Visibility = Windows.UI.Xaml.Visibility.Visible;
                    addPlaylistToQueue.Visibility = Windows.UI.Xaml.Visibility.Visible;
                    buyButton.Visibility = Windows.UI.Xaml.Visibility.Collapsed;
                    addToPlaylistButton.Visibility = Windows.UI.Xaml.Visibility.Collapsed;
                    likeButton.Visibility = Windows.UI.Xaml.Visibility.Collapsed;
                    songInfoButton.Visibility = Windows.UI.Xaml.Visibility.Collapsed;                  
                    shareInfoButton.Visibility = Windows.UI.Xaml.Visibility.Collapsed;


                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Enables every button again except the one tied to the page. "SongInfoPage" disables song
        /// info, "Purchasing" disables buy, and any other name enables them all.
        /// </summary>
        public void ResetPlayerSelection(string name)
        {
            ClearPlayerSelcetion(name);
        }
        #endregion

        /// <summary>
        /// Finds buttons by their localized label rather than by Tag or field, so these resource
        /// keys must stay the same as the constructor's. Each command is cast to AppBarButton and
        /// used without a null check, so both collections must hold only AppBarButtons.
        /// </summary>
        private void ClearPlayerSelcetion(string except)
        {
            foreach (var command in SecondaryCommands)
            {
                var button = command as AppBarButton;
                // Only the secondary commands are checked for the song-info case, because song
                // info sits in that collection.
                if (except =="SongInfoPage" && button.Label == ResourceLoader.GetForCurrentView("Resources").GetString("AppBarSongInfoButton"))
                {
                    button.IsEnabled = false;
                }
                else
                {
                    button.IsEnabled = true;

                }
            }
            foreach (var command in PrimaryCommands)
            {
                var button = command as AppBarButton;
                // Only the primary commands are checked for the purchase case, because buy sits in
                // that collection.
                if (except == "Purchasing" && button.Label ==ResourceLoader.GetForCurrentView("Resources").GetString("AppBarBuyButton"))
                {
                    button.IsEnabled = false;
                }
                else
                {
                    button.IsEnabled = true;

                }
            }
        }

        public BottomNavigationBarPlayer()
        {
            // In Compact mode the closed bar shows only the primary buttons' icons; labels and the
            // secondary commands appear when the bar is opened.
            this.ClosedDisplayMode = AppBarClosedDisplayMode.Compact;
            // Alpha 255 makes both colors opaque, giving a black background and white text.
            var accentColor = Color.FromArgb(255, 0, 0, 0);
            var foreColor = Color.FromArgb(255, 255, 255, 255);

            this.Background = new SolidColorBrush(accentColor);
            this.Foreground = new SolidColorBrush(foreColor);
            // Create the commands.

            //BuyButton
            buyButton = new AppBarButton();
            buyButton.Icon = new BitmapIcon() { UriSource = new Uri("ms-appx:///Assets/footer/buy.png") };
            buyButton.Tag = "Buy";
            buyButton.Label = ResourceLoader.GetForCurrentView("Resources").GetString("AppBarBuyButton");
            buyButton.Click += (s, e) =>
            {
                Execute(s as AppBarButton);
            };
            // The primary commands end up as buy, like, add to playlist and clear all, in that
            // order. The secondary commands end up as hello tunes, song info, share, add to
            // playlist and queue from playlists. Until ResetPlayerAndQueueOption runs, the song
            // buttons and the queue buttons are visible together.
            PrimaryCommands.Add(buyButton);

            //Like Button 
            likeButton = new AppBarButton();
            likeButton.Icon = new BitmapIcon() { UriSource = new Uri("ms-appx:///Assets/footer/like.png") };
            likeButton.Tag = "Like";
            likeButton.Label = ResourceLoader.GetForCurrentView("Resources").GetString("AppBarLikeButton");
            likeButton.Click += (s, e) =>
            {
                Execute(s as AppBarButton);
            }; 
            PrimaryCommands.Add(likeButton);

            //AddToPlaylist button
            addToPlaylistButton = new AppBarButton();
            addToPlaylistButton.Icon = new BitmapIcon() { UriSource = new Uri("ms-appx:///Assets/footer/addtoplaylist.png") };
            addToPlaylistButton.Tag = "+ Playlist";
            addToPlaylistButton.Label =  ResourceLoader.GetForCurrentView("Resources").GetString("AppBarPlaylistButton");
            addToPlaylistButton.Click += (s, e) =>
            {
                Execute(s as AppBarButton);
            };
             PrimaryCommands.Add(addToPlaylistButton);

             // Starts collapsed and has no icon; it shows only once manageHelloTuneVisibility
             // finds a tune.
             helloTuneButton = new AppBarButton();            
             helloTuneButton.Tag = "Hello Tunes";
             helloTuneButton.Visibility = Windows.UI.Xaml.Visibility.Collapsed;
             helloTuneButton.Label =  ResourceLoader.GetForCurrentView("Resources").GetString("AppBarHelloTuneButton"); 
             helloTuneButton.Click += (s, e) =>
             {
                 Execute(s as AppBarButton);
             };
             SecondaryCommands.Add(helloTuneButton);            

             songInfoButton = new AppBarButton();
             songInfoButton.Tag = "Song Info";
             songInfoButton.Label = ResourceLoader.GetForCurrentView("Resources").GetString("AppBarSongInfoButton");
             songInfoButton.Click += (s, e) =>
             {
                 Execute(s as AppBarButton);
             };
             SecondaryCommands.Add(songInfoButton);


             shareInfoButton = new AppBarButton();
             shareInfoButton.Tag = "Share";
             shareInfoButton.Label = ResourceLoader.GetForCurrentView("Resources").GetString("AppBarShareButton");
             shareInfoButton.Click += (s, e) =>
             {
                 Execute(s as AppBarButton);
             };
             SecondaryCommands.Add(shareInfoButton);

            #region Secondlary Player Button

            //clear the whole queue.

            deleteAllSong = new AppBarButton();
            deleteAllSong.Icon = new BitmapIcon() { UriSource = new Uri("ms-appx:///Assets/footer/deleteall.png")};
            deleteAllSong.Tag = "Clear All";
            deleteAllSong.Label = ResourceLoader.GetForCurrentView("Resources").GetString("AppBarClearAllButton");
            deleteAllSong.Click += (s, e) =>
            {
                Execute(s as AppBarButton);
            };
             // Unlike the other two queue buttons, this one goes into the primary set, so it
             // appears as an icon in the closed bar.
             PrimaryCommands.Add(deleteAllSong);

            //queue To playlist  
             addQueueToPlaylist = new AppBarButton();
             // This Tag differs from addToPlaylistButton's "+ Playlist", which lets listeners tell
             // whether the whole queue or a single song is being added.
             addQueueToPlaylist.Tag = "Add to Playlist";
             addQueueToPlaylist.Label = ResourceLoader.GetForCurrentView("Resources").GetString("AppBarAddtoPlaylistButton");
             addQueueToPlaylist.Click += (s, e) =>
             {
                 Execute(s as AppBarButton);
             };
             SecondaryCommands.Add(addQueueToPlaylist);

            //playlist to queue
             addPlaylistToQueue = new AppBarButton();
             addPlaylistToQueue.Tag = "Queue From Playlists";
             addPlaylistToQueue.Label = ResourceLoader.GetForCurrentView("Resources").GetString("AppBarQueueFromPlaylistsButton");
             addPlaylistToQueue.Click += (s, e) =>
             {
                 Execute(s as AppBarButton);
             };
             SecondaryCommands.Add(addPlaylistToQueue);

            #endregion
        }
        /// <summary>
        /// Forwards a click to the command listeners and ignores it when there are none. The button
        /// itself is passed as sender, so a listener can also change the button directly.
        /// </summary>
        private void Execute(AppBarButton section)
        {
            if (command != null)
                command(section, section.Tag.ToString());
        }
    }
}

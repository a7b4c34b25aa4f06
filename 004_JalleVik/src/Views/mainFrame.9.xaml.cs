/*
 * Reacts to the main pivot changing tabs by updating the footer player bar. On the first tab it
 * refreshes the like state for a signed-in user and the hello tune visibility for the current
 * song, then resets the player and queue options for that tab. The second tab only resets those
 * options.
 */
using System;
using System.Runtime.InteropServices.WindowsRuntime;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Animation;
using Windows.UI.Xaml.Navigation;
using JalleVik.ViewModel;
using DataBaseManager.HelperClass;
using Windows.ApplicationModel.Resources.Core;
using Windows.UI;
using Windows.Phone.UI.Input;
using JalleVik.Api.DataClass;
using JalleVik.Utility;

namespace JalleVik.Views
{
    public sealed partial class mainFrame : Page
    {
        private async void pivot_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var pivot = sender as Pivot;
            // SelectedIndex is -1 when no item is selected, so there is no tab to update for.
            if ( pivot.SelectedIndex==-1)
            { return; }
            // Indices other than 0 and 1 leave the footer bar unchanged.
            switch (pivot.SelectedIndex)
            {
                case 0:
                    // The like state is only fetched when a profile with a Msisdn exists.
                    if (AppSetting.UserProfile != null && AppSetting.UserProfile.Msisdn != null)
                    {
                        // Loads the song again by the current song's Id, so _viewModel.CurrentSong
                        // must not be null here.
                        var d = await new ContentHelper().getSong(_viewModel.CurrentSong.Id);
                        footerBarPlayer.getLikeVisbility(d);
                    }
                    await footerBarPlayer.manageHelloTuneVisibility(_viewModel.CurrentSong);
                    footerBarPlayer.ResetPlayerAndQueueOption(0);
                    break;
                case 1:
                    footerBarPlayer.ResetPlayerAndQueueOption(1);
                    break;
            }
        }
        
    }   
}

using System;
using System.Linq;
using JalleVik.Api.DataClass;
using JalleVik.ViewModel;
using DataBaseManager.HelperClass;
using JalleVik.Utility;
using JalleVik.Controls;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using System.ComponentModel;
namespace JalleVik.Views
{
    public sealed partial class mainFrame : Page
    {
        /// <summary>
        /// Handles view-model property changes: track details reload only while the full player is
        /// shown, and the next/previous controls refresh whenever the play queue or the up-next
        /// visibility changes.
        /// </summary>
        async void _viewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if(e.PropertyName=="fullScreenPlayerOn"|| e.PropertyName=="CurrentSong")
            {
                if (_viewModel.fullScreenPlayerOn)
                {
                    ItemData item = await new ContentHelper().getSong(_viewModel.CurrentSong.Id);
                    footerBarPlayer.getLikeVisbility(item);
                    // Radio mode leaves the queue's like flags untouched.
                    if (AppSetting.PlayerMode != "RADIO")
                    {
                        // Copies the like state fetched for the current track onto its queue
                        // entry, so the queue and the player agree. A track not in the queue, or
                        // a null queue, has no entry to update.
                        ItemData queued = _viewModel.PlayList == null ? null : _viewModel.PlayList.Where(x => x.Id == item.Id).FirstOrDefault();
                        if (queued != null)
                        {
                            if (item.Liked)
                                queued.Liked = true;
                            else
                                queued.Liked = false;
                        }
                    }
                    // A null result clears any tune left over from the previous track.
                    HelloTuneData helloTune = await footerBarPlayer.manageHelloTuneVisibility(item);
                    if (helloTune != null)
                    {
                        _viewModel.CurrentHelloTune = helloTune;
                    }
                    else
                    {
                        _viewModel.CurrentHelloTune = null;
                    }
                }
            }
            if (e.PropertyName == "PlayList" || e.PropertyName == "upnextvisible")
            {
                ManageNextPrev();
            }
        }
    }
}

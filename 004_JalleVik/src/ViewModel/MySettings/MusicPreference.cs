using DataBaseManager.HelperClass;
using System;
using System.Collections.Generic;
using System.Threading;
using Windows.ApplicationModel.Resources;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using JalleVik.Api.DataClass;
using JalleVik.Api.MethodClass;
using JalleVik.Controls;
using JalleVik.Utility;

namespace JalleVik.ViewModel.MySettings
{
    public class MusicPreference : IviewModel
    {  
        public MusicPreference()
        {

        }

        
        Visibility isloading = Visibility.Collapsed;
        public Visibility Isloading
        {
            get
            {
                return isloading;
            }
            set
            {
                isloading = value;
                RaisePropertyChanged("Isloading");
            }
        }
        DropdownData dropdownStreamData;
        public DropdownData DropdownStreamData
        {
            get
            {
                return dropdownStreamData;
            }
            set
            {
                dropdownStreamData = value;
                RaisePropertyChanged("DropdownStreamData");
            }
        }

        DropdownData regionLanguage;
        public DropdownData RegionLanguage
        {
            get
            {
                return regionLanguage;
            }
            set
            {
                regionLanguage = value;
                RaisePropertyChanged("RegionLanguage");
            }
        }

        DropdownData dropdownDownloadData;
        public DropdownData DropdownDownloadData
        {
            get
            {
                return dropdownDownloadData;
            }
            set
            {
                dropdownDownloadData = value;
                RaisePropertyChanged("DropdownDownloadData");
            }
        }

        RelayCommand downloadButton_Command;
        public RelayCommand DownloadButton_Command
        {
            get
            {
                if (downloadButton_Command == null)
                {
                    downloadButton_Command = new RelayCommand(async (obj) =>
                    {
                        try
                        {
                            if (obj == null)
                            {
                                return;
                            }

                            switch (obj.ToString())
                            {
                                case "Music Choice":
                                    var musicChoice = new DropdownData().GetRegionalMusicList(AppSetting.UserProfile.SelectedContentLangs, AppSetting.UserProfile.ContentLang);
                                    if (musicChoice.Count > 0)
                                    {
                                        var popup = await new PopupHelper(PopUpTypes.MusicSettingsPopup, musicChoice, ResourceLoader.GetForCurrentView("Resources").GetString("RegionalMusicMsgTitle"), null).ShowAsync(null);
                                        AppSetting.ScreenId = "SETTINGS";
                                        AnalyticHelper.SetScreenOpen();
                                        if (popup.Type == IPopupResultType.Selected)
                                        {
                                            if (popup.Data.ToString() == "Cancel")
                                            {

                                            }
                                            else if (popup.Data.ToString() == "none")
                                            {
                                                ProfileData profile = await new Account().postProfile(AppSetting.UserProfile.Token, AppSetting.UserProfile.Uid, null, null, null, null, null, null, null, new CancellationTokenSource());

                                                if (profile != null && profile.ResponseStatus)
                                                {
                                                    Isloading = Visibility.Visible;
                                                    AppSetting.UserProfile.SelectedContentLangs = new List<string>();
                                                    AppSetting.UserProfile = AppSetting.UserProfile;
                                                    RegionLanguage = new DropdownData().GetRegionalMusicItem("");
                                                    var flag = await new ContentHelper().setDashboardData(true);
                                                    Isloading = Visibility.Collapsed;
                                                }
                                                else
                                                {
                                                    if (profile != null && !string.IsNullOrEmpty(profile.Error))
                                                        await new CustomDialogs().InfoDialog(profile.Error, ResourceLoader.GetForCurrentView("Resources").GetString("AppNameTitle"));
                                                }
                                            }
                                            else
                                            {
                                                if (popup.Data is DropdownData)
                                                {
                                                    var dropdownData = popup.Data as DropdownData;
                                                    ProfileData profile = await new Account().postProfile(AppSetting.UserProfile.Token, AppSetting.UserProfile.Uid, null, null, dropdownData.ValueData, null, null, null, null, new CancellationTokenSource());

                                                    if (profile != null && profile.ResponseStatus)
                                                    {
                                                        Isloading = Visibility.Visible;
                                                        AppSetting.UserProfile.SelectedContentLangs = new List<string>();
                                                        AppSetting.UserProfile.SelectedContentLangs.Add(dropdownData.ValueData.ToString());
                                                        AppSetting.UserProfile = AppSetting.UserProfile;
                                                        RegionLanguage = dropdownData;
                                                        var flag = await new ContentHelper().setDashboardData(true);
                                                        Isloading = Visibility.Collapsed;
                                                    }
                                                    else
                                                    {
                                                        if (profile != null && !string.IsNullOrEmpty(profile.Error))
                                                            await new CustomDialogs().InfoDialog(profile.Error, ResourceLoader.GetForCurrentView("Resources").GetString("AppNameTitle"));
                                                    }
                                                }
                                            }


                                        }
                                    }
                                    break;
                                case "Streaming":
                                    var lstMusicQualityStream = new DropdownData().GetMusicQualityList(DownloadType.Streaming, AppSetting.UserProfile.SongQuality);
                                    if (lstMusicQualityStream.Count > 0)
                                    {
                                        var popup = await new PopupHelper(PopUpTypes.downloadsettings, lstMusicQualityStream, ResourceLoader.GetForCurrentView("Resources").GetString("MusicQualityMsgTitle"), null).ShowAsync(null);
                                        AppSetting.ScreenId = "SETTINGS";
                                        AnalyticHelper.SetScreenOpen();
                                        if (popup.Type == IPopupResultType.Selected)
                                        {
                                            if (popup.Data.ToString() == "Cancel")
                                            {

                                            }
                                            else
                                            {
                                                DropdownStreamData = popup.Data as DropdownData;
                                                // The popup flips the tapped entry's IsSelected, so a newly
                                                // chosen quality comes back selected.
                                                if (DropdownStreamData.IsSelected)
                                                {
                                                    var result = await new Account().postProfile(AppSetting.UserProfile.Token, AppSetting.UserProfile.Uid, null, null, null, DropdownStreamData.ValueData, null, null, null, new CancellationTokenSource());
                                                    if (result != null && result.ResponseStatus)
                                                    {
                                                        AppSetting.UserProfile.SongQuality = DropdownStreamData.ValueData;
                                                        AppSetting.UserProfile = AppSetting.UserProfile;
                                                    }
                                                    else
                                                    {
                                                        if (result != null && !string.IsNullOrEmpty(result.Error))
                                                            await new CustomDialogs().InfoDialog(result.Error, ResourceLoader.GetForCurrentView("Resources").GetString("AppNameTitle"));
                                                    }
                                                }

                                            }


                                        }
                                    }
                                    break;
                                case "Download":
                                    var lstMusicQualityData = new DropdownData().GetMusicQualityList(DownloadType.Download, AppSetting.UserProfile.DownloadQuality);
                                    if (lstMusicQualityData.Count > 0)
                                    {
                                        var popup = await new PopupHelper(PopUpTypes.downloadsettings, lstMusicQualityData, ResourceLoader.GetForCurrentView("Resources").GetString("MusicQualityMsgTitle"), null).ShowAsync(null);
                                        AppSetting.ScreenId = "SETTINGS";
                                        AnalyticHelper.SetScreenOpen();
                                        if (popup.Type == IPopupResultType.Selected)
                                        {
                                            if (popup.Data.ToString() == "Cancel")
                                            {

                                            }
                                            else
                                            {
                                                Isloading = Visibility.Visible;
                                                DropdownDownloadData = popup.Data as DropdownData;
                                                if (dropdownDownloadData.IsSelected)
                                                {
                                                    var result = await new Account().postProfile(AppSetting.UserProfile.Token, AppSetting.UserProfile.Uid, null, null, null, null, DropdownDownloadData.ValueData, null, null, new CancellationTokenSource());
                                                    if (result != null && result.ResponseStatus)
                                                    {
                                                        AppSetting.UserProfile.DownloadQuality = DropdownDownloadData.ValueData;
                                                        AppSetting.UserProfile = AppSetting.UserProfile;
                                                    }
                                                    else
                                                    {
                                                        if (result != null && !string.IsNullOrEmpty(result.Error))
                                                            await new CustomDialogs().InfoDialog(result.Error, ResourceLoader.GetForCurrentView("Resources").GetString("AppNameTitle"));
                                                    }
                                                }
                                                Isloading = Visibility.Collapsed;

                                            }


                                        }
                                    }
                                    break;
                            }


                        }
                        catch (Exception ex)
                        {
#if DEBUG
                            ex.perform_Step_IfInDebug();
#endif
                        }
                    });
                }
                return downloadButton_Command;
            }
            set
            {
                downloadButton_Command = value;
            }
        }


        public override void ClearCache()
        {
            if (isInDesignMode)
            {
                return;
            }
            else
            {
                if (navigationHelper.CanClearCache)
                {
                    DropdownDownloadData = null;
                    DropdownStreamData = null;
                    Isloading = Visibility.Collapsed;
                }


            }
        }

        public override void Init(Page page)
        {
            Initialize(page);
            navigationHelper.LoadState += navigationHelper_LoadState;
            navigationHelper.SaveState += navigationHelper_SaveState;
        }

        void navigationHelper_SaveState(object sender, SaveStateEventArgs e)
        {
            AppSetting.ScreenId = "SETTINGS";
            AnalyticHelper.SetScreenClosed();
            Distroy();
        }

        void navigationHelper_LoadState(object sender, LoadStateEventArgs e)
        {
            AppSetting.ScreenId = "SETTINGS";
            AnalyticHelper.SetScreenOpen();
            ProfileData profile = e.NavigationParameter as ProfileData;
            DropdownDownloadData = new DropdownData().GetMusicQualityItem(profile.DownloadQuality, DownloadType.Download);
            DropdownStreamData = new DropdownData().GetMusicQualityItem(profile.SongQuality, DownloadType.Streaming);
            RegionLanguage = new DropdownData().GetRegionalMusicItem(profile.SelectedContentLangs.Count == 0 ? "" : profile.SelectedContentLangs[0]);
        }

    }
}

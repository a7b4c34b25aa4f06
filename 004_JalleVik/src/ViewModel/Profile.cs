using System;
using System.IO;
using System.Threading;
using DataBaseManager.HelperClass;
using JalleVik.Api.DataClass;
using JalleVik.Api.MethodClass;
using JalleVik.Controls;
using JalleVik.Utility;
using Windows.ApplicationModel.Activation;
using Windows.ApplicationModel.Core;
using Windows.ApplicationModel.Resources;
using Windows.Storage.Pickers;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace JalleVik.ViewModel
{
    /// <summary>
    /// View model for the profile screen (name and picture) shown after a number is verified or
    /// from Settings. Continue saves a changed name with postProfile, the picture button changes
    /// or removes the picture with postAvatar, and both Continue and Skip end the screen.
    /// </summary>
    public class Profile : IviewModel
    {
        private ProfileData profiledata;
        private string userName;
        private string userImage = ResourceLoader.GetForCurrentView("Resources").GetString("DefaultProfileImage");
        private Visibility _isloading = Visibility.Collapsed;
        private RelayCommand imageButton_Command, skipButton_Command, continueButton_Command;
        /// <summary>
        /// The picker's result comes back through this view's Activated event.
        /// </summary>
        CoreApplicationView view = CoreApplication.GetCurrentView();

        public ProfileData Profiledata
        {
            get { return profiledata; }
            set { profiledata = value; RaisePropertyChanged("Profiledata"); }
        }

        public string UserName
        {
            get { return userName; }
            set { userName = value; RaisePropertyChanged("UserName"); }
        }

        public string UserImage
        {
            get { return userImage; }
            set { userImage = value; RaisePropertyChanged("UserImage"); }
        }

        public Visibility Isloading
        {
            get { return _isloading; }
            set { _isloading = value; RaisePropertyChanged("Isloading"); }
        }

        /// <summary>
        /// Offers to change or remove the picture. A removed picture is posted empty, and the
        /// service puts its default picture in its place.
        /// </summary>
        public RelayCommand ImageButton_Command
        {
            get
            {
                return imageButton_Command ?? (imageButton_Command = new RelayCommand(async obj =>
                {
                    IPopupResult result = await new PopupHelper(PopUpTypes.ProfileChange, null).ShowAsync();
                    if (result.Type != IPopupResultType.Selected)
                        return;
                    if (result.Data.ToString() == "Change Photo")
                    {
                        FileOpenPicker fileOpenPicker = new FileOpenPicker();
                        fileOpenPicker.SuggestedStartLocation = PickerLocationId.PicturesLibrary;
                        fileOpenPicker.ViewMode = PickerViewMode.Thumbnail;
                        fileOpenPicker.FileTypeFilter.Add(".png");
                        fileOpenPicker.FileTypeFilter.Add(".jpeg");
                        fileOpenPicker.FileTypeFilter.Add(".jpg");
                        // On the phone the picked file arrives later, through app activation.
                        fileOpenPicker.PickSingleFileAndContinue();
                        view.Activated += viewActivated;
                    }
                    else
                        PostAvatar(null);
                }));
            }
            set { imageButton_Command = value; }
        }

        public RelayCommand SkipButton_Command
        {
            get { return skipButton_Command ?? (skipButton_Command = new RelayCommand(obj => Finish())); }
            set { skipButton_Command = value; }
        }

        /// <summary>
        /// Saves the name when one is given and it changed, then ends the screen; a failed save
        /// shows the service's error and stays.
        /// </summary>
        public RelayCommand ContinueButton_Command
        {
            get
            {
                return continueButton_Command ?? (continueButton_Command = new RelayCommand(async obj =>
                {
                    if (!string.IsNullOrEmpty(UserName) && UserName != AppSetting.UserProfile.Name)
                    {
                        Isloading = Visibility.Visible;
                        ProfileData result = await new Account().postProfile(AppSetting.UserProfile.Token, AppSetting.UserProfile.Uid, null, UserName, null, null, null, null, null, new CancellationTokenSource());
                        Isloading = Visibility.Collapsed;
                        if (!result.ResponseStatus)
                        {
                            await new CustomDialogs().InfoDialog(result.Error, ResourceLoader.GetForCurrentView("Resources").GetString("AppNameTitle"));
                            return;
                        }
                        AppSetting.UserProfile.Name = UserName;
                        // Assigning the profile stores it.
                        AppSetting.UserProfile = AppSetting.UserProfile;
                    }
                    Finish();
                }));
            }
            set { continueButton_Command = value; }
        }

        public override void Init(Page page)
        {
            Initialize(page);
            navigationHelper.LoadState += (sender, e) => loaddata(e.NavigationParameter as ProfileData);
            navigationHelper.SaveState += navigationHelper_SaveState;
        }

        void navigationHelper_SaveState(object sender, SaveStateEventArgs e)
        {
            AppSetting.ScreenId = "CREATE_PROFILE";
            AnalyticHelper.SetScreenClosed();
            Distroy();
        }

        /// <summary>
        /// Shows the given profile's name and picture; without a profile the stored one is shown.
        /// </summary>
        public void loaddata(ProfileData profile)
        {
            AppSetting.ScreenId = "CREATE_PROFILE";
            AnalyticHelper.SetScreenOpen();
            Profiledata = profile ?? AppSetting.UserProfile;
            UserName = Profiledata.Name;
            if (!string.IsNullOrEmpty(Profiledata.Avatar))
                UserImage = Profiledata.Avatar;
        }

        /// <summary>
        /// The screen is done: the dashboard opens.
        /// </summary>
        protected virtual void Finish()
        {
            navigationHelper.GoHome();
        }

        /// <summary>
        /// Only a picker continuation that carries a file is taken; it detaches the handler.
        /// </summary>
        private async void viewActivated(CoreApplicationView sender, IActivatedEventArgs args)
        {
            FileOpenPickerContinuationEventArgs continueEvent = args as FileOpenPickerContinuationEventArgs;
            if (continueEvent == null || continueEvent.Files == null || continueEvent.Files.Count == 0)
                return;
            view.Activated -= viewActivated;
            using (Stream fileStream = await continueEvent.Files[0].OpenStreamForReadAsync())
            {
                PostAvatar(Convert.ToBase64String(Settings.ReadFully(fileStream)));
            }
        }

        /// <summary>
        /// Posts the picture (Base64), or null for none; on success the stored profile and the
        /// screen show the service's picture.
        /// </summary>
        async void PostAvatar(string avatar)
        {
            Isloading = Visibility.Visible;
            AvatarData response = await new Account().postAvatar(AppSetting.UserProfile.Token, AppSetting.UserProfile.Uid, avatar, new CancellationTokenSource());
            Isloading = Visibility.Collapsed;
            if (response.ResponseStatus)
            {
                UserImage = response.Avatar;
                AppSetting.UserProfile.Avatar = response.Avatar;
                AppSetting.UserProfile = AppSetting.UserProfile;
            }
        }

        public override void ClearCache()
        {
            if (isInDesignMode) return;
            if (navigationHelper.CanClearCache)
            {
                Profiledata = null;
                Isloading = Visibility.Collapsed;
            }
        }
    }
}

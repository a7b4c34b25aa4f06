/*
 * Backs a settings page that shows the user's name and picture, uploads a newly picked picture,
 * sends the register button to registration or the profile page, and can switch the API server and
 * restart the app. Init must run first: it caches the page and subscribes LoadState and SaveState.
 * LoadState fills the profile fields only while Profiledata is null, and ClearCache sets it back
 * to null. A picture pick is split across two calls: OpenImageFile starts the picker, and the file
 * later comes back through the view's Activated event to viewActivated, which uploads it and
 * updates UserImage.
 */
using DataBaseManager.HelperClass;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Windows.ApplicationModel.Activation;
using Windows.ApplicationModel.Core;
using Windows.ApplicationModel.Resources;
using Windows.Storage;
using Windows.Storage.Pickers;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using JalleVik.Api.DataClass;
using JalleVik.Api.MethodClass;
using JalleVik.Controls;
using JalleVik.Utility;
using JalleVik.Views;
namespace JalleVik.ViewModel
{
    /// <summary>
    /// Bindable state and commands for the settings page; the base IviewModel supplies
    /// RaisePropertyChanged, Initialize, navigationHelper and Distroy.
    /// </summary>
    public class Settings : IviewModel
    {
        /// <summary>
        /// Set by Init and switched to a required navigation cache there.
        /// </summary>
        public Page _page;

        #region Private Member

        /// <summary>
        /// Null means not loaded yet; LoadState fills it only in that state, and ClearCache resets
        /// it so the next visit reloads.
        /// </summary>
        private ProfileData profiledata;
        /// <summary>
        /// Starts as the same resource string that LoadState falls back to when the profile has no
        /// name.
        /// </summary>
        private string name = ResourceLoader.GetForCurrentView("Resources").GetString("RegiterButton");
        /// <summary>
        /// Resource default shown until LoadState or a successful upload replaces it.
        /// </summary>
        private string userImage = ResourceLoader.GetForCurrentView("Resources").GetString("DefaultProfileImage");
        /// <summary>
        /// Created on first read of RegisterButton_Command and reused afterwards.
        /// </summary>
        private RelayCommand registerButton_Command;
        /// <summary>
        /// Captured when the object is built; the picker continuation arrives on this view's
        /// Activated event.
        /// </summary>
        CoreApplicationView view = CoreApplication.GetCurrentView();
        /// <summary>
        /// Collapsed at rest; devlopmentsetting shows it while the server is being switched.
        /// </summary>
        private Windows.UI.Xaml.Visibility _isloading = Windows.UI.Xaml.Visibility.Collapsed;
        #endregion

        #region Properties
        public ProfileData Profiledata
        {
            get { return profiledata; }
            set
            {
                profiledata = value;
                RaisePropertyChanged("Profiledata");
            }
        }

        public string Name
        {
            get { return name; }
            set
            {
                name = value;
                RaisePropertyChanged("Name");
            }
        }

        public string UserImage
        {
            get { return userImage; }
            set
            {
                userImage = value;
                RaisePropertyChanged("UserImage");
            }
        }
        #endregion

        #region Image Selection Code
        /// <summary>
        /// Offers only .bmp, .png, .jpeg and .jpg files from the Pictures library; the result is
        /// handled in viewActivated.
        /// </summary>
        public void OpenImageFile()
        {
            // Trigger file open picker to allow user to select file     
            FileOpenPicker fileOpenPicker = new FileOpenPicker();
            fileOpenPicker.SuggestedStartLocation = PickerLocationId.PicturesLibrary;
            fileOpenPicker.ViewMode = PickerViewMode.Thumbnail;
            fileOpenPicker.FileTypeFilter.Clear();
            fileOpenPicker.FileTypeFilter.Add(".bmp");
            fileOpenPicker.FileTypeFilter.Add(".png");
            fileOpenPicker.FileTypeFilter.Add(".jpeg");
            fileOpenPicker.FileTypeFilter.Add(".jpg");
            // On Windows Phone 8.1 the picker result arrives later, through app activation, and
            // not as a return value. Subscribing after this call still catches it. A handler still
            // attached from an earlier pick is removed first, so one pick uploads once.
            fileOpenPicker.PickSingleFileAndContinue(); 
            view.Activated -= viewActivated;
            view.Activated += viewActivated;
        }

        /// <summary>
        /// A picker continuation detaches this handler, whether it carries a file or was cancelled.
        /// Any other activation returns early and leaves it attached until the next OpenImageFile
        /// replaces it.
        /// </summary>
        private async void viewActivated(CoreApplicationView sender, IActivatedEventArgs args)
        {
            // The as-cast gives null for any activation that is not a file-picker continuation.
            FileOpenPickerContinuationEventArgs continueEvent = args as FileOpenPickerContinuationEventArgs;
            // Do nothing if user cancels     
            if (continueEvent == null)
                return;
            view.Activated -= viewActivated;
            if ((continueEvent.Files == null) || (continueEvent.Files.Count == 0))
                return;
            // Only the first picked file is read, since the picker allows a single file.
            using (Stream fileStream = await continueEvent.Files[0].OpenStreamForReadAsync())
            {
                // ReadFully runs synchronously here; Task.FromResult only wraps the finished
                // array.
                byte[] data = await Task.FromResult<byte[]>(ReadFully(fileStream));
                // The picture goes to the service as Base64 for the stored profile.
                AvatarData response = await new Account().postAvatar(AppSetting.UserProfile.Token, AppSetting.UserProfile.Uid, Convert.ToBase64String(data), new System.Threading.CancellationTokenSource());
                // A failed upload leaves the current picture unchanged.
                if (response.ResponseStatus)
                    UserImage = response.Avatar;
            }
        }
        /// <summary>
        /// Copies from the stream's current position to its end in 16 KB chunks. For example, a 40
        /// KB file reads 16, 16 and 8 KB, then 0 ends the loop. An empty stream gives an empty
        /// array. The input stream is left open for the caller to dispose.
        /// </summary>
        public static byte[] ReadFully(Stream input)
        {
            byte[] buffer = new byte[16 * 1024];
            using (MemoryStream ms = new MemoryStream())
            {
                int read;
                while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
                {
                    ms.Write(buffer, 0, read);
                }
                return ms.ToArray();
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// The command asks a user with no Msisdn whether to register and opens the register page
        /// only on the answer "1". A user with an Msisdn goes to the profile page with the current
        /// Profiledata. Any exception from the dialog or navigation is caught, so the command ends
        /// quietly.
        /// </summary>
        public RelayCommand RegisterButton_Command
        {
            get
            {
                if (registerButton_Command == null)
                {
                 
                    registerButton_Command = new RelayCommand(async obj =>
                    {
                        try
                        {
                            if (AppSetting.UserProfile.Msisdn == null)
                            {
                                object reregister = await new CustomDialogs().RegistrationRequest();
                                switch (reregister.ToString())
                                {
                                    case "1":
                                        navigationHelper.GoRegister();
                                        break;
                                    case "0":
                                        break;
                                    default:                     
                                        break;
                                }
                            }
                            else
                            {
                                navigationHelper.GoProfile(Profiledata);
                            }
                        }
                        catch (Exception)
                        {
                        }
                    });
                }
                return registerButton_Command;
            }
            // Replacing the command skips the lazy creation in the getter.
            set { registerButton_Command = value; }
        }
        /// <summary>
        /// Bound visibility of the loading indicator; both the success and the exception paths of
        /// devlopmentsetting collapse it again.
        /// </summary>
        public Windows.UI.Xaml.Visibility Isloading
        {
            get { return _isloading; }
            set
            {
                _isloading = value;

              RaisePropertyChanged("Isloading");

            }
        }
        #endregion



        #region Mathods

        /// <summary>
        /// Initialize runs before navigationHelper's events are used. The Required cache mode keeps
        /// the page instance, so this view model's state survives returning to the page.
        /// </summary>
        public override void Init(Page page)
        {
            Initialize(page);
            _page = page;
            _page.NavigationCacheMode = Windows.UI.Xaml.Navigation.NavigationCacheMode.Required;
            navigationHelper.LoadState += navigationHelper_LoadState;
            navigationHelper.SaveState += navigationHelper_SaveState;
        }

        /// <summary>
        /// Records this screen as closed for analytics before Distroy tears down the view model.
        /// </summary>
        void navigationHelper_SaveState(object sender, SaveStateEventArgs e)
        {
            AppSetting.ScreenId = "SETTINGS";
            AnalyticHelper.SetScreenClosed();
            Distroy();

        }

        /// <summary>
        /// Skips everything but analytics when Profiledata is already set. Otherwise it copies the
        /// navigation parameter only for a user with a non-empty Msisdn, falling back to the
        /// register string for the name and a packaged image for the picture.
        /// </summary>
        async void navigationHelper_LoadState(object sender, LoadStateEventArgs e)
        {
            
                AppSetting.ScreenId = "SETTINGS";
                AnalyticHelper.SetScreenOpen();
                if (Profiledata == null)
                {
                    ProfileData _profile = e.NavigationParameter as ProfileData;



                    if (!string.IsNullOrEmpty(AppSetting.UserProfile.Msisdn))
                    {
                        Profiledata = _profile;
                        Name = !string.IsNullOrEmpty(Profiledata.Name) ? Profiledata.Name : ResourceLoader.GetForCurrentView("Resources").GetString("RegiterButton");
                        UserImage = !string.IsNullOrEmpty(Profiledata.Avatar) ? Profiledata.Avatar : "/Assets/imagelogo.jpg";
                    }



                }



            
        }
        /// <summary>
        /// Lists the server choices for the current base URL and shows them in a popup. Picking
        /// "Staging" sets one address, and any other non-Cancel choice sets the other. It then
        /// resets the app, puts a fresh Frame in the window, forces English, waits 500 ms, marks
        /// first-time start and navigates to the Language page. A failed navigation throws, and the
        /// catch hides the loader.
        /// </summary>
        public async void devlopmentsetting()
        {
            try
            {
                List<DropdownData> returnResult = new DropdownData().GetApiDevoption(JalleVik.Api.ApiHelper.ApiUtility.m_base_url);
                // With no options, no popup is shown and nothing changes.
                if (returnResult.Count > 0)
                {
                    IPopupResult dlgresult = await new PopupHelper(PopUpTypes.downloadsettings, returnResult, "Environment").ShowAsync();
                    if (dlgresult.Type == IPopupResultType.Selected)
                    {
                        string result = dlgresult.Data.ToString();
                        // A cancel entry in the list is told apart by its string form, so nothing
                        // is switched for it.
                        if (result != "Cancel")
                        {
                            Isloading = Visibility.Visible;
                            if ((dlgresult.Data as DropdownData).DisplayText == "Staging")
                                JalleVik.Api.ApiHelper.ApiUtility.m_base_url = "http://203.0.113.80:8080";
                            else
                                JalleVik.Api.ApiHelper.ApiUtility.m_base_url = "http://api.music.example";
                            
                            new ContentHelper().ResetApp();
                            Frame mainframe = new Frame();
                            Window.Current.Content = mainframe;

                            Windows.Globalization.ApplicationLanguages.PrimaryLanguageOverride = "en";
                            await Task.Delay(500);
                            new AppSetting().FirstTime = true;
                            if (mainframe.Content == null)
                                if (!mainframe.Navigate(typeof(Language), null))
                                    throw new Exception("Failed to Dashboard");
                            Isloading = Visibility.Collapsed;
                            mainframe = null;
                        }
                       

                    }
                }

            }
            catch (Exception ex)
            {
                Isloading = Visibility.Collapsed;
            }
        }
        /// <summary>
        /// Same choice as RegisterButton_Command, but exceptions from the dialog or navigation
        /// reach the caller.
        /// </summary>
        public async void register()
        {
            if (AppSetting.UserProfile.Msisdn == null)
            {
                object reregister = await new CustomDialogs().RegistrationRequest();
                switch (reregister.ToString())
                {
                    case "1":
                        navigationHelper.GoRegister();
                        break;
                    case "0":
                        break;
                    default:
                        break;
                }
            }
            else
            {
                navigationHelper.GoProfile(Profiledata);
            }
        }
        /// <summary>
        /// Does nothing in the designer or when the helper says the cache must be kept; otherwise
        /// clears the profile so the next LoadState reloads it.
        /// </summary>
        public override void ClearCache()
        {
            if (isInDesignMode)
                return;
            if (navigationHelper.CanClearCache)
            {
                Profiledata = null;
                Isloading = Visibility.Collapsed;
            }
        }
        #endregion

       
    }

 
    }

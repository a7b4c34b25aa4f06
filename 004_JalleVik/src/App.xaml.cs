using System;
using System.Collections.Generic;
using System.IO;
using DataBaseManager.HelperClass;
using JalleVik.Api.ApiHelper;
using JalleVik.Utility;
using Windows.ApplicationModel;
using Windows.ApplicationModel.Activation;
using Windows.Networking.Connectivity;
using Windows.Phone.UI.Input;
using Windows.Storage;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace JalleVik
{
    /// <summary>
    /// The class the phone OS starts. OnLaunched shows Language on a first run or when no profile
    /// is stored, else the shell (mainFrame). App also carries what every part of the app shares:
    /// the shell's navigation helper, the player's command channel and the database path.
    /// </summary>
    public sealed partial class App : Application
    {
        /// <summary>
        /// Opens screens in the shell's baseFrame; set by the shell once that frame exists.
        /// </summary>
        public static NavigationHelper CurrentNavigationHelper { get; set; }

        /// <summary>
        /// Player commands; the Player subscribes when it is activated.
        /// </summary>
        public static event EventHandler<KeyValuePair<PlayActionType, object>> HandlePlayer;

        public static string DB_PATH = Path.Combine(ApplicationData.Current.LocalFolder.Path, "JalleVik.sqlite");

        public App()
        {
            this.InitializeComponent();
            HardwareButtons.BackPressed += HardwareButtons_BackPressed;
        }

        public static void ExecutePlayerAction(object sender, KeyValuePair<PlayActionType, object> action)
        {
            if (HandlePlayer != null)
                HandlePlayer(sender, action);
        }

        protected override async void OnLaunched(LaunchActivatedEventArgs e)
        {
            Frame rootFrame = Window.Current.Content as Frame;
            if (rootFrame == null)
            {
                SetDeviceDetails();
                SetNetworkDetails(null);
                NetworkInformation.NetworkStatusChanged += SetNetworkDetails;
                rootFrame = new Frame();
                Window.Current.Content = rootFrame;
            }
            if (rootFrame.Content == null)
            {
                bool firstRun = new AppSetting().FirstTime || await AppSetting.GetUserProfile() == null;
                rootFrame.Navigate(firstRun ? typeof(Views.Language) : typeof(Views.mainFrame), e.Arguments);
            }
            else if (rootFrame.Content is Views.mainFrame)
                ((Views.mainFrame)rootFrame.Content).ShowLaunchNotification(e.Arguments);
            Window.Current.Activate();
        }

        /// <summary>
        /// The API client sends these with every request.
        /// </summary>
        static void SetDeviceDetails()
        {
            var device = ApiUtility.GetDeviceDetail();
            var version = Package.Current.Id.Version;
            ApiUtility.DeviceID = device.Id.ToString();
            ApiUtility.appVersion = version.Major + "." + version.Minor + "." + version.Build + "." + version.Revision;
            ApiUtility.buildVersion = version.Build.ToString();
            ApiUtility.userAgent = "Mozilla/5.0 (Windows Phone 8.1; ARM; Trident/7.0; Touch; rv:11.0; IEMobile/11.0; "
                + device.SystemManufacturer + "; " + device.SystemProductName + ") like Gecko";
        }

        /// <summary>
        /// The connection kind, at the start and on each change: downloads read it against the
        /// "download over Wi-Fi only" setting, the API client sends it with every request.
        /// </summary>
        static void SetNetworkDetails(object sender)
        {
            ConnectionProfile profile = NetworkInformation.GetInternetConnectionProfile();
            bool wifi = profile != null && profile.IsWlanConnectionProfile;
            new TracksHelper().SetNetworkMode(wifi ? NetworkMode.Wifi : NetworkMode.Mobile);
            ApiUtility.network_type = wifi ? NetworkType.WiFi : NetworkType.Mobile;
        }

        /// <summary>
        /// Back closes the newest popup or tour first (BackManager), then goes back a page: in
        /// the shell's baseFrame while the shell is shown, else in the root frame. With nowhere to
        /// go back to, the phone leaves the app.
        /// </summary>
        void HardwareButtons_BackPressed(object sender, BackPressedEventArgs e)
        {
            if (BackManager.Execute(sender, e))
            {
                e.Handled = true;
                return;
            }
            Frame frame = Window.Current.Content as Frame;
            if (frame != null && frame.Content is Views.mainFrame && CurrentNavigationHelper != null)
                frame = CurrentNavigationHelper.Frame;
            if (frame != null && frame.CanGoBack)
            {
                e.Handled = true;
                frame.GoBack();
            }
        }
    }
}

/*
 * Handles startup of the app's main page and the results of song downloads. Page_Loaded runs the
 * startup steps in order: rent ids, player mode, user profile, subscription status, background
 * access, analytics and contact update, player, navigation to Dashboard and a playlist rebuilt
 * from local songs. Only after these succeed does it subscribe Current_DownloadAction to the
 * download manager and set up push notifications. From then on, each reported download result
 * updates the status bar, may show a toast, records the id and sends analytics. Settings, profile,
 * subscription and player mode are held in static AppSetting members that both methods read.
 */
namespace JalleVik.Views
{
	using System;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.Linq;
	using Windows.ApplicationModel.Background;
	using Windows.Data.Xml.Dom;
	using Windows.UI.Notifications;
	using Windows.UI.Xaml;
	using Windows.UI.Xaml.Controls;
	using Windows.UI.Xaml.Controls.Primitives;
	using Windows.UI.Xaml.Input;
	using Windows.UI.Xaml.Markup;
	using Windows.UI.Xaml.Media.Animation;

	using DataBaseManager.HelperClass;
	using DataBaseManager.Model;

	using JalleVik.Api.DataClass;
	using JalleVik.Api.MethodClass;
	using JalleVik.Utility;

	using System.Threading;
	using Windows.UI.ViewManagement;

	using JalleVik.localDatabase.Helpers;

	public sealed partial class mainFrame : Page
	{
		private async void Current_DownloadAction(object sender, KeyValuePair<DownloadResponseType, object> e)
		{
			// The cast runs before the switch, so it throws for every response kind if the value
			// is not a DownloadPrameter.
			DownloadPrameter prameter = (DownloadPrameter)e.Value;
			switch (e.Key)
			{
				case DownloadResponseType.CANCELLED:
				{
					var statusBar = StatusBar.GetForCurrentView();
					// Non-empty indicator text is taken to mean a progress display is showing, so
					// the indicator is cleared and hidden only in that case.
					if (!string.IsNullOrEmpty(statusBar.ProgressIndicator.Text))
					{
						statusBar.ProgressIndicator.Text = string.Empty;
						statusBar.ProgressIndicator.HideAsync();
					}

					// The comparison is exact and case-sensitive, so any type other than "rented"
					// is reported as a purchase download.
					if (prameter.DownladType == "rented")
					{
						AnalyticHelper.SetItemRentedFailed(prameter.DownloadValue.ToString(), "song", "PLAYER");
					}
					else
					{
						AnalyticHelper.SetItemDownloadedFailed(prameter.DownloadValue.ToString());
					}
					break;
				}
				// Sends the same analytics as CANCELLED but leaves the status bar indicator
				// untouched.
				case DownloadResponseType.ERROR:
				{
					if (prameter.DownladType == "rented")
					{
						AnalyticHelper.SetItemRentedFailed(prameter.DownloadValue.ToString(), "song", "PLAYER");
					}
					else
					{
						AnalyticHelper.SetItemDownloadedFailed(prameter.DownloadValue.ToString());
					}
					break;
				}
				case DownloadResponseType.COMPLETED:
				{
					// A toast is shown only for purchase downloads, and only when the indicator
					// had text.
					if (prameter.DownladType != "rented")
					{
						var statusBar = StatusBar.GetForCurrentView();
						if (!string.IsNullOrEmpty(statusBar.ProgressIndicator.Text))
						{
							await statusBar.ProgressIndicator.HideAsync();
							// The ToastText02 template holds two text elements, filled here with a
							// title and then a body.
							var template = ToastNotificationManager.GetTemplateContent(ToastTemplateType.ToastText02);
							var note = template.GetElementsByTagName("text");
							note[0].AppendChild(template.CreateTextNode("JalleVik"));
							note[1].AppendChild(template.CreateTextNode("Purchased song downloded."));
							var node = template.SelectSingleNode("/toast") as XmlElement;
							node.SetAttribute("duration", "long");
							var toastNote = new ToastNotification(template);

							var notifier = ToastNotificationManager.CreateToastNotifier();
							notifier.Show(toastNote);
						}
					}
					// Runs for both rented and purchased downloads, before the analytics call.
					new RentIdsHelper().Current.InsertDownload(prameter.DownloadValue.ToString());
					if (prameter.DownladType == "rented")
					{
						AnalyticHelper.SetItemRented(prameter.DownloadValue.ToString(), "song");
					}
					else
					{
						AnalyticHelper.SetItemDownloaded(prameter.DownloadValue.ToString());
					}
					break;
				}
			}
		}

		/// <summary>
		/// Startup sequence. Any exception ends it; the catch then hides the progress bar and shows
		/// the app bar as a completed startup does, but the steps after the failure do not run.
		/// </summary>
		private async void Page_Loaded(object sender, RoutedEventArgs e)
		{
			try
			{
				this.pbDownload.IsEnabled = true;
				// Rent ids are loaded before anything else in startup.
				await new RentIdsHelper().Current.LoadRents();

				// If the setting is absent, PlayerMode keeps whatever value it already had.
				var playermode = new SettingHelper().ReadSettingsValue("PlayerType");
				if (playermode != null)
				{
					AppSetting.PlayerMode = playermode.ToString();
				}

				// Later steps read Token, Uid and Msisdn from this profile, so a null profile ends
				// startup through the catch.
				AppSetting.UserProfile = await AppSetting.GetUserProfile();

				SubscriptionData subscriptionData =
				await new Account().getMusicSubscriptionStatus(
					AppSetting.UserProfile.Token, AppSetting.UserProfile.Uid, new CancellationTokenSource());

				// A failed response leaves SubscriptionData unchanged, possibly null, and the
				// check further down allows for that.
				if (subscriptionData.ResponseStatus)
				{
					AppSetting.SubscriptionData = subscriptionData;
				}
				BackgroundAccessStatus req = await BackgroundExecutionManager.RequestAccessAsync();

				AnalyticHelper.SetAppStarted(Api.ApiHelper.ApiUtility.appVersion, Api.ApiHelper.ApiUtility.buildVersion);
				new UserHelper().UpdateContact(
					new UserInformation
					{
						Resolution = Api.ApiHelper.ApiUtility.resolution,
						UserAgent = Api.ApiHelper.ApiUtility.userAgent,
						AppVersion = Api.ApiHelper.ApiUtility.appVersion,
						BuildVersion = Api.ApiHelper.ApiUtility.buildVersion,
						DeviceID = Api.ApiHelper.ApiUtility.DeviceID,
						LanguageID = AppSetting.UserLanguage,
						UserID = AppSetting.UserProfile.Uid,
						ProfileToken = AppSetting.UserProfile.Token
					});


				player = new CyvilioPlayer();
				player.Current.PlaylistChanged += Current_PlaylistChanged;
				player.Current.Activate();

				// A false result throws, so the playlist, the subscription banner, the download
				// handler and push setup are all skipped.
				if (!baseFrame.Navigate(typeof(Dashboard), true))
				{
					throw new Exception("Failed to Dashboard");
				}

				// The playlist is rebuilt only when none exists and the player is in MUSIC mode.
				if (this._viewModel.PlayList == null && AppSetting.PlayerMode == "MUSIC")
				{
					List<string> contentList = new List<string>();

					var finalList = new ContentHelper().GetAllList();

					if (finalList != null && finalList.Count > 0)
					{
						foreach (var item in finalList)
						{
							contentList.Add(item);
						}

						var localSongs = new DatabaseHelperClass().ReadSong(contentList);


						List<ItemData> localSong = new List<ItemData>();
						// Walks the stored ids in order and keeps one entry per id. For ids
						// ["a","b","a"] with songs a and b found locally, the list becomes [a, b].
						// Ids with no local song are dropped.
						foreach (var item in finalList)
						{
							// If ReadSong returns null, the loop adds nothing and the playlist is
							// set to an empty collection.
							if (localSongs != null)
							{
								var findsong = localSongs.Find(x => x.Id == item);
								if (findsong != null)
								{
									if (localSongs != null && localSong.FindAll(x => x.Id == findsong.Id).Count == 0)
									{
										localSong.Add(findsong);
									}
								}
							}
						}

						_viewModel.PlayList = new ObservableCollection<ItemData>(localSong.Distinct());
						// MiniPlayer_Loaded is attached only when the playlist was rebuilt here.
						MiniPlayer.Loaded += MiniPlayer_Loaded;
					}
				}

				this.pbDownload.IsEnabled = false;
				this.pbDownload.Visibility = Visibility.Collapsed;
				this.BottomAppBar.Visibility = Visibility.Visible;

				// The banner needs a phone number on the profile and this exact status string.
				if (AppSetting.UserProfile.Msisdn != null && AppSetting.SubscriptionData != null && AppSetting.SubscriptionData.Status == "SUBSCRIBED_GRACE_EXCEEDED")
				{
					this._viewModel.SuscriptionVisibility = Visibility.Visible;
				}

				AnalyticHelper.Start();
				// Download results are handled only from this point, after startup has succeeded.
				new DownloadManager().Current.DownloadAction += Current_DownloadAction;

				// Push: a notification stored for later, then a toast tapped while the app was
				// closed, then raw pushes while it is open, on the channel Dashboard registers.
				await ShowStoredNotification();
				ShowLaunchNotification(launchArguments);
				(await Windows.Networking.PushNotifications.PushNotificationChannelManager.CreatePushNotificationChannelForApplicationAsync()).PushNotificationReceived += PushChannel_PushNotificationReceived;
			}
			catch (Exception)
			{
				// As at the end of the try, so a failed step does not leave the shell on the
				// progress bar without its app bar.
				this.pbDownload.IsEnabled = false;
				this.pbDownload.Visibility = Visibility.Collapsed;
				this.BottomAppBar.Visibility = Visibility.Visible;
			}
		}
	}
}

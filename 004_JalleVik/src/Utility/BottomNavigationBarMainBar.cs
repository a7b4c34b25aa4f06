/*
 * A Windows XAML command bar that builds a fixed set of footer navigation buttons and reports
 * clicks through one string event. The constructor creates three primary buttons (radio, my music,
 * search) and four secondary ones (account, settings, add to playlist, add to queue), and wires
 * each of them to Execute. Execute forwards the clicked button and its Tag text to subscribers of
 * command. ResetSelection disables the current page's button by matching localized labels, and
 * ManageSongListMenuVisibility shows or hides the two song-list items, so both depend on the
 * buttons the constructor created.
 */
using System;
using System.Runtime.InteropServices.WindowsRuntime;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.UI;
using Windows.UI.Text;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Navigation;
using Windows.ApplicationModel.Resources;

namespace JalleVik.Utility
{
    public class BottomNavigationBarMainBar : Windows.UI.Xaml.Controls.CommandBar
    {
        /// <summary>
        /// Subscribers receive the clicked button as sender and its Tag text, such as "My Music",
        /// as the argument; the Tag is fixed text, unlike the localized Label.
        /// </summary>
        public event EventHandler<string> command;
        /// <summary>
        /// Kept as fields so ManageSongListMenuVisibility can reach them later; the other buttons
        /// exist only inside the command collections.
        /// </summary>
        AppBarButton addtoplaylistButton;
        AppBarButton addtoqueueButton;
        /// <summary>
        /// Mark clicked button disabled
        /// except : contains clicked buttons name
        /// </summary>
        private void ClearSelcetion(String except)
        {
            // Buttons are identified by comparing Label with the same resource strings the
            // constructor used, so the two places must stay in step.
            foreach (var primary in this.PrimaryCommands)
            {
                AppBarButton bn = primary as AppBarButton;
                // For example, "PageRadio" disables only the button labelled with
                // AppBarRadioButton, and every other button is re-enabled in the same pass, which
                // restores the previous page's button.
                if (except == "PageRadio" && bn.Label == ResourceLoader.GetForCurrentView("Resources").GetString("AppBarRadioButton"))
                    bn.IsEnabled = false;
                else if (except == "PageMyMusic" && bn.Label == ResourceLoader.GetForCurrentView("Resources").GetString("AppBarMyMusicButton"))
                    bn.IsEnabled = false;
                else if (except == "PageSearch" && bn.Label == ResourceLoader.GetForCurrentView("Resources").GetString("AppBarSearchButton"))
                    bn.IsEnabled = false;
                else
                    bn.IsEnabled = true;
            }
            // An except value that matches no case, such as the empty string, leaves every button
            // enabled; the add-to-playlist and add-to-queue items match no case here and always
            // end up enabled.
            foreach (var primary in this.SecondaryCommands)
            {
                AppBarButton bn = primary as AppBarButton;
                if (except == "PageSetting" && bn.Label == ResourceLoader.GetForCurrentView("Resources").GetString("AppBarSettingsButton"))
                    bn.IsEnabled = false;
                else if (except == "PageAccount" && bn.Label == ResourceLoader.GetForCurrentView("Resources").GetString("AppBarMyAccountButton"))
                    bn.IsEnabled = false;
                else
                    bn.IsEnabled = true;
            }
        }

        /// <summary>
        /// Enable all bottom buttons except the one of the given page
        /// </summary>
        public void ResetSelection(string name)
        {
            ClearSelcetion(name);
        }

        /// <summary>
        /// Manage visibility of "Add to playist" and "Add to queue" menu
        /// </summary>
        public void ManageSongListMenuVisibility(bool flag)
        {
            // True shows both items and false collapses them, which removes them from the overflow
            // menu's layout rather than only hiding them.
            if (flag)
            {
                addtoplaylistButton.Visibility = Visibility.Visible;
                addtoqueueButton.Visibility = Visibility.Visible;
            }
            else
            {
                addtoplaylistButton.Visibility = Visibility.Collapsed;
                addtoqueueButton.Visibility = Visibility.Collapsed;
            }
        }

        //"section" indicates page were bottom navigation bar is being used 
        public BottomNavigationBarMainBar(String section = "")
        {
            // Minimal mode shows only a thin bar with the ellipsis until the bar is opened; the
            // brushes give an opaque black background and white text.
            this.ClosedDisplayMode = AppBarClosedDisplayMode.Minimal;
            SolidColorBrush background = new SolidColorBrush(Color.FromArgb(255, 0, 0, 0));
            SolidColorBrush foreground = new SolidColorBrush(Color.FromArgb(255, 255, 255, 255));
            this.Background = background;
            this.Foreground = foreground;
            // The Tag is the identifier that Execute passes to subscribers, while the Label is
            // only display text.
            AppBarButton radiobutton = new AppBarButton()
            {
                Icon = new BitmapIcon { UriSource = new Uri("ms-appx:///Assets/footer/radio.png") },
                Tag = "Radio",
                Label = ResourceLoader.GetForCurrentView("Resources").GetString("AppBarRadioButton")
            };
            // The handler casts the sender back to its button so that Execute can read its Tag.
            radiobutton.Click += (s, e) => { Execute(s as AppBarButton); };
            this.PrimaryCommands.Add(radiobutton);

            AppBarButton mymusicbutton = new AppBarButton()
            {
                Icon = new BitmapIcon { UriSource = new Uri("ms-appx:///Assets/footer/mymusic.png") },
                Tag = "My Music",
                Label = ResourceLoader.GetForCurrentView("Resources").GetString("AppBarMyMusicButton")
            };
            mymusicbutton.Click += (s, e) => { Execute(s as AppBarButton); };
            this.PrimaryCommands.Add(mymusicbutton);

            AppBarButton searchbutton = new AppBarButton()
            {
                Icon = new BitmapIcon { UriSource = new Uri("ms-appx:///Assets/footer/search-icon_w.png") },
                BorderThickness = new Thickness(0),
                Tag = "Search",
                Label = ResourceLoader.GetForCurrentView("Resources").GetString("AppBarSearchButton")
            };
            searchbutton.Click += (s, e) => { Execute(s as AppBarButton); };
            this.PrimaryCommands.Add(searchbutton);

            // Items in SecondaryCommands appear in the overflow menu, so these buttons have text
            // labels but no icon.
            AppBarButton accountbutton = new AppBarButton()
            {
                Tag = "My Account",
                Label = ResourceLoader.GetForCurrentView("Resources").GetString("AppBarMyAccountButton")
            };
            accountbutton.Click += (s, e) => { Execute(s as AppBarButton); };
            this.SecondaryCommands.Add(accountbutton);

            AppBarButton settingbutton = new AppBarButton()
            {
                Tag = "Settings",
                Label = ResourceLoader.GetForCurrentView("Resources").GetString("AppBarSettingsButton")
            };
            settingbutton.Click += (s, e) => { Execute(s as AppBarButton); };
            this.SecondaryCommands.Add(settingbutton);

            // The Tag "Add to playlistBottomBar" is sent to subscribers exactly as written.
            addtoplaylistButton = new AppBarButton()
            {
                Tag = "Add to playlistBottomBar",
                Label = ResourceLoader.GetForCurrentView("Resources").GetString("AppBarAddtoPlaylistButton")
            };
            addtoplaylistButton.Click += (s, e) => { Execute(s as AppBarButton); };
            this.SecondaryCommands.Add(addtoplaylistButton);

            addtoqueueButton = new AppBarButton()
            {
                Tag = "Add to queue",
                Label = ResourceLoader.GetForCurrentView("Resources").GetString("AppBarAddtoQueueButton")
            };
            addtoqueueButton.Click += (s, e) => { Execute(s as AppBarButton); };
            this.SecondaryCommands.Add(addtoqueueButton);
        }

        /// <summary>
        /// Raising Event of click over bottom footer navigation buttons
        /// </summary>
        private void Execute(AppBarButton section)
        {
            // The event is raised only when a handler is attached, and the sender and the argument
            // both come from the same clicked button.
            if (command != null)
                command(section, section.Tag.ToString());
        }
    }
}

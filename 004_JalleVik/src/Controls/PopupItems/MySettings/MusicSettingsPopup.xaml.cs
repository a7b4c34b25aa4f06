using System;
using System.Collections.Generic;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Input;
using JalleVik.Api.MethodClass;

namespace JalleVik.Controls.PopupItems.MySettings
{
    /// <summary>
    /// Lists the music languages (data is a List&lt;DropdownData&gt;). Tapping a language not yet
    /// chosen reports Selected with it; tapping a chosen one (English and Hindi always are)
    /// reports Selected with "none", no extra language. Cancel and the backdrop report Cancel.
    /// </summary>
    public sealed partial class MusicSettingsPopup : UserControl
    {
        public event EventHandler<IPopupResult> Result;

        public MusicSettingsPopup(Object data, string title)
        {
            this.InitializeComponent();
            this.txtTitle.Text = title;
            this.Contentlist.ItemsSource = data as List<DropdownData>;
        }

        private void Grid_Tapped(object sender, TappedRoutedEventArgs e)
        {
            if (Result != null)
            {
                Result(this, new IPopupResult(IPopupResultType.Cancel));
            }
        }

        private void Button_Tapped(object sender, TappedRoutedEventArgs e)
        {
            e.Handled = true;
            var language = (sender as Button).Tag as DropdownData;
            if (language == null)
                this.Result(this, new IPopupResult(IPopupResultType.Cancel, "Cancel"));
            else if (language.IsSelected)
                this.Result(this, new IPopupResult(IPopupResultType.Selected, "none"));
            else
                this.Result(this, new IPopupResult(IPopupResultType.Selected, language));
        }
    }
}

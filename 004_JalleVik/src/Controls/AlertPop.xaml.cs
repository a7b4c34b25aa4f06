using System;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Input;

namespace JalleVik.Controls
{
    public enum AlertType
    {
        Info
    }

    /// <summary>
    /// A short notice across the top of the screen. It shows itself when created and closes
    /// after seconds (3 when 0 is given) or when tapped.
    /// </summary>
    public sealed partial class AlertPop : UserControl
    {
        private readonly Popup popup;
        private readonly DispatcherTimer timer;

        public AlertPop(string message, AlertType type, int seconds = 0)
        {
            this.InitializeComponent();
            txtMessage.Text = message;
            Width = Window.Current.Bounds.Width;
            popup = new Popup();
            popup.Child = this;
            timer = new DispatcherTimer();
            timer.Interval = TimeSpan.FromSeconds(seconds > 0 ? seconds : 3);
            timer.Tick += (s, e) => Close();
            popup.IsOpen = true;
            timer.Start();
        }

        void Close()
        {
            timer.Stop();
            popup.IsOpen = false;
        }

        private void Grid_Tapped(object sender, TappedRoutedEventArgs e)
        {
            Close();
        }
    }
}

/*
 * Backs a page that asks whether to change regional music and reports the screen to analytics as
 * it opens and closes. Init wires the load and save handlers to the navigation helper. When the
 * page's state is loaded, the screen id is set to "HOME" and the screen is reported open. When the
 * state is saved, the screen is reported closed and the view model is destroyed. The page's answer
 * then goes through a command that either opens the dashboard or goes back.
 */
namespace JalleVik.ViewModel
{
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Linq;
    using global::System.Text;
    using global::Windows.UI.Popups;
    using global::Windows.UI.Xaml.Controls;
    using global::Windows.UI.Xaml.Data;
    using global::DataBaseManager.HelperClass;
    using Utility;

    public class RegionalMusic : IviewModel
    {
        #region Command
        private RelayCommand changeRegionalMusic_Command;
        #endregion Command

        #region intial
        /// <summary>
        /// Initialize(page) runs before the two handlers are attached to navigationHelper.
        /// </summary>
        public override void Init(Page page)
        {
            Initialize(page);
            navigationHelper.LoadState += new LoadStateEventHandler(navigationHelper_LoadState);
            navigationHelper.SaveState += new SaveStateEventHandler(navigationHelper_SaveState);
        }

        /// <summary>
        /// Reports the closed screen before calling Distroy, so the analytics call happens while
        /// the view model is still intact.
        /// </summary>
        private void navigationHelper_SaveState(object sender, SaveStateEventArgs e)
        {
            AppSetting.ScreenId = "HOME";
            AnalyticHelper.SetScreenClosed();
            this.Distroy();
        }

        public override void ClearCache()
        {
        }

        private void navigationHelper_LoadState(object sender, LoadStateEventArgs e)
        {
            AppSetting.ScreenId = "HOME";
            AnalyticHelper.SetScreenOpen();

        }
        #endregion intial

        #region ICommand
        /// <summary>
        /// The command is built on the first get and reused after that; the setter can replace it.
        /// </summary>
        public RelayCommand ChangeRegionalMusic_Command
        {
            get
            {
                if (changeRegionalMusic_Command == null)
                {
                    changeRegionalMusic_Command = new RelayCommand(option =>
                    {
                        // "YES" opens the dashboard with true, "NO" navigates back, and any other
                        // string does nothing.
                        switch (option.ToString())
                        {
                            case "YES":
                                this.navigationHelper.GoDashBoard(true);
                                break;
                            case "NO":
                                this.navigationHelper.GoBack();
                                break;
                        }
                    });
                }
                return changeRegionalMusic_Command;
            }
            set
            {
                changeRegionalMusic_Command = value;
            }
        }
        #endregion
    }
}

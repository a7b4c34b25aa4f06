/*
 * Code-behind for a dashboard page that passes navigation to its view model's navigation helper
 * and keeps the view model's selected collection in step with a pivot. Each list view that fires
 * the loaded handler is remembered, so a "RESET-SELECTED-INDEX" page event from the view model can
 * clear every one of their selections.
 */
using DataBaseManager.HelperClass;
using Newtonsoft.Json.Linq;
using Windows.ApplicationModel.Core;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.UI.Core;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Navigation;
using JalleVik.Api;
using JalleVik.Utility;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Input;
using JalleVik.Api.DataClass;
using System.Collections.Generic;
using Windows.Storage;


namespace JalleVik.Views
{
    public sealed partial class Dashboard : Page
    {
        ViewModel.Dashboard _viewmodel;
        /// <summary>
        /// Filled only by lvFeature_Loaded; a list view that loads again is added again, which does
        /// no harm since clearing a selection twice changes nothing.
        /// </summary>
        private List<ListView> listviews;

        public Dashboard()
        {
            this.InitializeComponent();
            _viewmodel = (DataContext as ViewModel.Dashboard);
            _viewmodel.Init(this);
            listviews = new List<ListView>();
            _viewmodel.pageEvent += _viewmodel_pageEvent;
        }

        void _viewmodel_pageEvent(KeyValuePair<string, object> obj)
        {
            switch (obj.Key)
            {
                case "RESET-SELECTED-INDEX":
                    foreach (var item in listviews)
                    {
                        item.SelectedIndex = -1;
                        item.SelectedItem = null;
                    }
                    break;
                default:
                    break;
            }
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            _viewmodel.navigationHelper.OnNavigatedTo(e);
        }
        protected override void OnNavigatedFrom(NavigationEventArgs e)
        {
            _viewmodel.navigationHelper.OnNavigatedFrom(e);
        }

        private void Pivot_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Index -1 means no pivot item is selected; pivot items are taken to be in Media
            // order, so pivot index 2 sets CollectionId to Media[2].Id.
            if ((sender as Pivot).SelectedIndex != -1 && _viewmodel.Media != null)
            {
                _viewmodel.CollectionId = _viewmodel.Media[(sender as Pivot).SelectedIndex].Id;
            }
        }

        private void lvFeature_Loaded(object sender, RoutedEventArgs e)
        {
            listviews.Add(sender as ListView);
        }
        private void ThumItems_Tapped(object sender, TappedRoutedEventArgs e)
        {
        }

    }
}

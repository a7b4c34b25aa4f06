using System;
using DataBaseManager.Model;
using Windows.ApplicationModel.Resources;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Data;

namespace JalleVik.Utility
{
    /// <summary>
    /// true shows the element, false collapses it.
    /// </summary>
    public class BoolToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, string language)
        {
            return value is bool && (bool)value ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, string language)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// false shows the element: the empty or error view of a list whose IsDataAvailable is false.
    /// </summary>
    public class ReverseBoolToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, string language)
        {
            return value is bool && (bool)value ? Visibility.Collapsed : Visibility.Visible;
        }

        public object ConvertBack(object value, Type targetType, object parameter, string language)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// The like entry of a song's menu reads "unlike" for a liked song, else "like"; the menu
    /// passes this text to ContentHelper.SongsLike.
    /// </summary>
    public class BoolTolikeStatusConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, string language)
        {
            return ResourceLoader.GetForCurrentView("Resources").GetString(value is bool && (bool)value ? "AppBarUnlikeButton" : "AppBarLikeButton");
        }

        public object ConvertBack(object value, Type targetType, object parameter, string language)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// Picks the dashboard template of a section: FeatureTemplatere for the "featured" section,
    /// DefaultTemplate for the others.
    /// </summary>
    public class PivotTemplateConverter : IValueConverter
    {
        public DataTemplate FeatureTemplatere { get; set; }

        public DataTemplate DefaultTemplate { get; set; }

        public object Convert(object value, Type targetType, object parameter, string language)
        {
            var section = value as FeaturedSection;
            return section != null && section.SubType != null && section.SubType.ToLower() == "featured" ? FeatureTemplatere : DefaultTemplate;
        }

        public object ConvertBack(object value, Type targetType, object parameter, string language)
        {
            throw new NotImplementedException();
        }
    }
}

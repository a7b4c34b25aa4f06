#pragma warning disable 1591

namespace JalleVik.JalleVik_WindowsPhone_XamlTypeInfo
{
    using System;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.UI.Xaml.Build.Tasks","4.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    partial class XamlTypeInfoProvider
    {
        private string[] _typeNameTable;
        private Type[] _typeTable;

        public Windows.UI.Xaml.Markup.IXamlType GetXamlTypeByType(Type type)
        {
            Windows.UI.Xaml.Markup.IXamlType xamlType;
            if (_xamlTypeCacheByType.TryGetValue(type, out xamlType))
            {
                return xamlType;
            }
            int typeIndex = LookupTypeIndexByType(type);
            if (typeIndex != -1)
            {
                xamlType = CreateXamlType(typeIndex);
            }
            if (xamlType != null)
            {
                _xamlTypeCacheByName.Add(xamlType.FullName, xamlType);
                _xamlTypeCacheByType.Add(xamlType.UnderlyingType, xamlType);
            }
            return xamlType;
        }

        public Windows.UI.Xaml.Markup.IXamlType GetXamlTypeByName(string typeName)
        {
            if (string.IsNullOrEmpty(typeName))
            {
                return null;
            }
            Windows.UI.Xaml.Markup.IXamlType xamlType;
            if (_xamlTypeCacheByName.TryGetValue(typeName, out xamlType))
            {
                return xamlType;
            }
            int typeIndex = LookupTypeIndexByName(typeName);
            if (typeIndex != -1)
            {
                xamlType = CreateXamlType(typeIndex);
            }
            if (xamlType != null)
            {
                _xamlTypeCacheByName.Add(xamlType.FullName, xamlType);
                _xamlTypeCacheByType.Add(xamlType.UnderlyingType, xamlType);
            }
            return xamlType;
        }

        public Windows.UI.Xaml.Markup.IXamlMember GetMemberByLongName(string longMemberName)
        {
            if (string.IsNullOrEmpty(longMemberName))
            {
                return null;
            }
            Windows.UI.Xaml.Markup.IXamlMember xamlMember;
            if (_xamlMembers.TryGetValue(longMemberName, out xamlMember))
            {
                return xamlMember;
            }
            xamlMember = CreateXamlMember(longMemberName);
            if (xamlMember != null)
            {
            _xamlMembers.Add(longMemberName, xamlMember);
            }
            return xamlMember;
        }

        private void InitTypeTables()
        {
            _typeNameTable = new string[137];
            _typeNameTable[0] = "JalleVik.Utility.TwoColumHelper";
            _typeNameTable[1] = "Object";
            _typeNameTable[2] = "JalleVik.Utility.ThreeColumHelper";
            _typeNameTable[3] = "JalleVik.Utility.NullToVisibilityConverter";
            _typeNameTable[4] = "JalleVik.Utility.BoolToVisibilityConverter";
            _typeNameTable[5] = "JalleVik.Utility.ReverseBoolToVisibilityConverter";
            _typeNameTable[6] = "JalleVik.Utility.CountVisibilityConverter";
            _typeNameTable[7] = "JalleVik.Utility.CountReverseVisibilityConverter";
            _typeNameTable[8] = "JalleVik.Utility.BoolTolikeStatusConverter";
            _typeNameTable[9] = "JalleVik.Utility.StringToDownloadStatusConverter";
            _typeNameTable[10] = "JalleVik.Utility.PLayerStringToDownloadIStatusConverter";
            _typeNameTable[11] = "JalleVik.Utility.StringToReDownloadConverter";
            _typeNameTable[12] = "JalleVik.Utility.DownloadAndCancelVisibilityConverter";
            _typeNameTable[13] = "JalleVik.Utility.MissingSongStringConverter";
            _typeNameTable[14] = "JalleVik.Utility.NameToTemplateConverter";
            _typeNameTable[15] = "Windows.UI.Xaml.Controls.DataTemplateSelector";
            _typeNameTable[16] = "Windows.UI.Xaml.DataTemplate";
            _typeNameTable[17] = "JalleVik.ViewModel.AlbumList";
            _typeNameTable[18] = "JalleVik.ViewModel.IviewModel";
            _typeNameTable[19] = "JalleVik.Api.ModelBase";
            _typeNameTable[20] = "String";
            _typeNameTable[21] = "Windows.UI.Xaml.Visibility";
            _typeNameTable[22] = "JalleVik.Utility.RelayCommand";
            _typeNameTable[23] = "JalleVik.Api.DataClass.ItemData";
            _typeNameTable[24] = "JalleVik.ViewModel.IviewModel.IncrementalLoadingCollection`2<JalleVik.ViewModel.ViewAllAlbumByFilterSource, JalleVik.Api.DataClass.ItemData>";
            _typeNameTable[25] = "System.Collections.ObjectModel.ObservableCollection`1<JalleVik.Api.DataClass.ItemData>";
            _typeNameTable[26] = "System.Collections.ObjectModel.Collection`1<JalleVik.Api.DataClass.ItemData>";
            _typeNameTable[27] = "Boolean";
            _typeNameTable[28] = "Int32";
            _typeNameTable[29] = "JalleVik.Api.DataClass.CategoryPropertyData";
            _typeNameTable[30] = "JalleVik.Api.DataClass.LocalizedTitle";
            _typeNameTable[31] = "Int64";
            _typeNameTable[32] = "Double";
            _typeNameTable[33] = "System.Collections.Generic.List`1<JalleVik.Api.DataClass.CategoryPropertyData>";
            _typeNameTable[34] = "System.Collections.Generic.List`1<String>";
            _typeNameTable[35] = "System.Collections.Generic.List`1<JalleVik.Api.DataClass.HelloTuneData>";
            _typeNameTable[36] = "JalleVik.Api.DataClass.HelloTuneData";
            _typeNameTable[37] = "System.Collections.Generic.List`1<JalleVik.Api.DataClass.ItemData>";
            _typeNameTable[38] = "JalleVik.Utility.PrameterHelperGoAlbumList";
            _typeNameTable[39] = "System.ValueType";
            _typeNameTable[40] = "System.Threading.CancellationToken";
            _typeNameTable[41] = "JalleVik.Views.AlbumList";
            _typeNameTable[42] = "Windows.UI.Xaml.Controls.Page";
            _typeNameTable[43] = "Windows.UI.Xaml.Controls.UserControl";
            _typeNameTable[44] = "JalleVik.ViewModel.CommonWebView";
            _typeNameTable[45] = "JalleVik.Views.CommonWebView";
            _typeNameTable[46] = "JalleVik.ViewModel.Profile";
            _typeNameTable[47] = "JalleVik.Api.DataClass.ProfileData";
            _typeNameTable[48] = "JalleVik.Utility.FacebookHelper";
            _typeNameTable[49] = "JalleVik.Views.CreateProfile";
            _typeNameTable[50] = "JalleVik.ViewModel.Dashboard";
            _typeNameTable[51] = "DataBaseManager.Model.FeaturedItem";
            _typeNameTable[52] = "JalleVik.Api.DataClass.FeatureData";
            _typeNameTable[53] = "System.Collections.Generic.List`1<DataBaseManager.Model.FeaturedSection>";
            _typeNameTable[54] = "DataBaseManager.Model.FeaturedSection";
            _typeNameTable[55] = "System.Nullable`1<Windows.UI.Xaml.Thickness>";
            _typeNameTable[56] = "System.Collections.Generic.List`1<DataBaseManager.Model.FeaturedItem>";
            _typeNameTable[57] = "System.Nullable`1<Double>";
            _typeNameTable[58] = "JalleVik.Utility.PivotTemplateConverter";
            _typeNameTable[59] = "JalleVik.Views.Dashboard";
            _typeNameTable[60] = "JalleVik.ViewModel.DefaultProfile";
            _typeNameTable[61] = "JalleVik.Views.DefaultProfile";
            _typeNameTable[62] = "JalleVik.Views.Language";
            _typeNameTable[63] = "JalleVik.ViewModel.mainFrame";
            _typeNameTable[64] = "JalleVik.Views.mainFrame";
            _typeNameTable[65] = "JalleVik.ViewModel.MyAccount";
            _typeNameTable[66] = "JalleVik.Api.DataClass.SubscriptionDataPackList";
            _typeNameTable[67] = "JalleVik.Views.MyAccount";
            _typeNameTable[68] = "JalleVik.ViewModel.MyAccountPromoCode";
            _typeNameTable[69] = "JalleVik.Views.MyAccountPromoCode";
            _typeNameTable[70] = "JalleVik.ViewModel.MyMusic.MusicCollectons";
            _typeNameTable[71] = "JalleVik.Utility.PrameterHelperGoSongList";
            _typeNameTable[72] = "JalleVik.ViewModel.IviewModel.IncrementalLoadingCollection`2<JalleVik.ViewModel.MyMusic.MusicCollectionByFilterSource, JalleVik.Api.DataClass.ItemData>";
            _typeNameTable[73] = "JalleVik.Views.MyMusic.LikeCollection";
            _typeNameTable[74] = "JalleVik.Views.MyMusic.MusicCollectons";
            _typeNameTable[75] = "JalleVik.ViewModel.MyMusic.MyJourney";
            _typeNameTable[76] = "JalleVik.Api.DataClass.SingleItemData";
            _typeNameTable[77] = "JalleVik.Api.DataClass.MyJourney";
            _typeNameTable[78] = "JalleVik.Views.MyMusic.MyJourney";
            _typeNameTable[79] = "JalleVik.ViewModel.MyMusic.MyMusic";
            _typeNameTable[80] = "JalleVik.Views.MyMusic.MyMusic";
            _typeNameTable[81] = "JalleVik.ViewModel.MyMusic.MyPlaylists";
            _typeNameTable[82] = "JalleVik.Views.MyMusic.MyPlaylists";
            _typeNameTable[83] = "JalleVik.ViewModel.MyMusic.PurchaseList";
            _typeNameTable[84] = "JalleVik.ViewModel.IviewModel.IncrementalLoadingCollection`2<JalleVik.ViewModel.MyMusic.PurchaseByFilterSource, JalleVik.Api.DataClass.ItemData>";
            _typeNameTable[85] = "JalleVik.Views.MyMusic.PurchaseList";
            _typeNameTable[86] = "JalleVik.ViewModel.MySettings.Support";
            _typeNameTable[87] = "JalleVik.Views.MySettings.Support";
            _typeNameTable[88] = "JalleVik.ViewModel.RadioStation";
            _typeNameTable[89] = "JalleVik.ViewModel.IviewModel.IncrementalLoadingCollection`2<JalleVik.ViewModel.ViewAllRadioByFilterSource, JalleVik.Api.DataClass.ItemData>";
            _typeNameTable[90] = "JalleVik.Views.RadioStation";
            _typeNameTable[91] = "JalleVik.Views.RegionalMusic";
            _typeNameTable[92] = "JalleVik.Api.MethodClass.DropdownData";
            _typeNameTable[93] = "JalleVik.ViewModel.Register";
            _typeNameTable[94] = "JalleVik.Views.Register";
            _typeNameTable[95] = "JalleVik.ViewModel.Search";
            _typeNameTable[96] = "Windows.UI.Xaml.DispatcherTimer";
            _typeNameTable[97] = "JalleVik.Api.DataClass.ModSearchListItem";
            _typeNameTable[98] = "JalleVik.Api.DataClass.ModSearch";
            _typeNameTable[99] = "JalleVik.Views.Search";
            _typeNameTable[100] = "JalleVik.ViewModel.SearchAlbumList";
            _typeNameTable[101] = "JalleVik.ViewModel.IviewModel.IncrementalLoadingCollection`2<JalleVik.ViewModel.SearchAlbumList.SaerchAllAlbumByFilterSource, JalleVik.Api.DataClass.ItemData>";
            _typeNameTable[102] = "JalleVik.Views.SearchAlbumList";
            _typeNameTable[103] = "JalleVik.ViewModel.SearchSongList";
            _typeNameTable[104] = "JalleVik.ViewModel.IviewModel.IncrementalLoadingCollection`2<JalleVik.ViewModel.SearchSongList.SaerchAllSongByFilterSource, JalleVik.Api.DataClass.ItemData>";
            _typeNameTable[105] = "JalleVik.Views.SearchSongList";
            _typeNameTable[106] = "JalleVik.ViewModel.Settings";
            _typeNameTable[107] = "JalleVik.Views.Settings";
            _typeNameTable[108] = "JalleVik.ViewModel.MySettings.AppSettings";
            _typeNameTable[109] = "JalleVik.Views.MySettings.AppSettings";
            _typeNameTable[110] = "JalleVik.ViewModel.MySettings.MusicPreference";
            _typeNameTable[111] = "JalleVik.Views.MySettings.MusicPreference";
            _typeNameTable[112] = "JalleVik.ViewModel.SongInfo";
            _typeNameTable[113] = "JalleVik.Views.SongInfo";
            _typeNameTable[114] = "JalleVik.ViewModel.SongList";
            _typeNameTable[115] = "JalleVik.ViewModel.IviewModel.IncrementalLoadingCollection`2<JalleVik.ViewModel.ViewAllMusicByFilterSource, JalleVik.Api.DataClass.ItemData>";
            _typeNameTable[116] = "JalleVik.Views.SongList";
            _typeNameTable[117] = "JalleVik.Views.Splash";
            _typeNameTable[118] = "JalleVik.ViewModel.Verify";
            _typeNameTable[119] = "JalleVik.Views.Verification";
            _typeNameTable[120] = "JalleVik.Controls.AlertPop";
            _typeNameTable[121] = "Q42.WinRT.Controls.ImageExtensions";
            _typeNameTable[122] = "System.Uri";
            _typeNameTable[123] = "Windows.UI.Xaml.DependencyObject";
            _typeNameTable[124] = "JalleVik.Controls.PopupItems.AddToPlaylist";
            _typeNameTable[125] = "JalleVik.Controls.PopupItems.AlertPopup";
            _typeNameTable[126] = "JalleVik.Controls.PopupItems.CallMePopup";
            _typeNameTable[127] = "JalleVik.Controls.PopupItems.Confirmation";
            _typeNameTable[128] = "JalleVik.Controls.PopupItems.DialogBox";
            _typeNameTable[129] = "JalleVik.Controls.PopupItems.ErrorPopup";
            _typeNameTable[130] = "JalleVik.Controls.PopupItems.HelloTunePopup";
            _typeNameTable[131] = "JalleVik.Controls.PopupItems.InputPopup";
            _typeNameTable[132] = "JalleVik.Controls.PopupItems.MySettings.DownloadSettingPopup";
            _typeNameTable[133] = "JalleVik.Controls.PopupItems.MySettings.MusicSettingsPopup";
            _typeNameTable[134] = "JalleVik.Controls.PopupItems.ProfileChange";
            _typeNameTable[135] = "JalleVik.Controls.PopupItems.RegisterPopup";
            _typeNameTable[136] = "JalleVik.Controls.PopupItems.RequestPopup";

            _typeTable = new Type[137];
            _typeTable[0] = typeof(global::JalleVik.Utility.TwoColumHelper);
            _typeTable[1] = typeof(global::System.Object);
            _typeTable[2] = typeof(global::JalleVik.Utility.ThreeColumHelper);
            _typeTable[3] = typeof(global::JalleVik.Utility.NullToVisibilityConverter);
            _typeTable[4] = typeof(global::JalleVik.Utility.BoolToVisibilityConverter);
            _typeTable[5] = typeof(global::JalleVik.Utility.ReverseBoolToVisibilityConverter);
            _typeTable[6] = typeof(global::JalleVik.Utility.CountVisibilityConverter);
            _typeTable[7] = typeof(global::JalleVik.Utility.CountReverseVisibilityConverter);
            _typeTable[8] = typeof(global::JalleVik.Utility.BoolTolikeStatusConverter);
            _typeTable[9] = typeof(global::JalleVik.Utility.StringToDownloadStatusConverter);
            _typeTable[10] = typeof(global::JalleVik.Utility.PLayerStringToDownloadIStatusConverter);
            _typeTable[11] = typeof(global::JalleVik.Utility.StringToReDownloadConverter);
            _typeTable[12] = typeof(global::JalleVik.Utility.DownloadAndCancelVisibilityConverter);
            _typeTable[13] = typeof(global::JalleVik.Utility.MissingSongStringConverter);
            _typeTable[14] = typeof(global::JalleVik.Utility.NameToTemplateConverter);
            _typeTable[15] = typeof(global::Windows.UI.Xaml.Controls.DataTemplateSelector);
            _typeTable[16] = typeof(global::Windows.UI.Xaml.DataTemplate);
            _typeTable[17] = typeof(global::JalleVik.ViewModel.AlbumList);
            _typeTable[18] = typeof(global::JalleVik.ViewModel.IviewModel);
            _typeTable[19] = typeof(global::JalleVik.Api.ModelBase);
            _typeTable[20] = typeof(global::System.String);
            _typeTable[21] = typeof(global::Windows.UI.Xaml.Visibility);
            _typeTable[22] = typeof(global::JalleVik.Utility.RelayCommand);
            _typeTable[23] = typeof(global::JalleVik.Api.DataClass.ItemData);
            _typeTable[24] = typeof(global::JalleVik.ViewModel.IviewModel.IncrementalLoadingCollection<global::JalleVik.ViewModel.ViewAllAlbumByFilterSource, global::JalleVik.Api.DataClass.ItemData>);
            _typeTable[25] = typeof(global::System.Collections.ObjectModel.ObservableCollection<global::JalleVik.Api.DataClass.ItemData>);
            _typeTable[26] = typeof(global::System.Collections.ObjectModel.Collection<global::JalleVik.Api.DataClass.ItemData>);
            _typeTable[27] = typeof(global::System.Boolean);
            _typeTable[28] = typeof(global::System.Int32);
            _typeTable[29] = typeof(global::JalleVik.Api.DataClass.CategoryPropertyData);
            _typeTable[30] = typeof(global::JalleVik.Api.DataClass.LocalizedTitle);
            _typeTable[31] = typeof(global::System.Int64);
            _typeTable[32] = typeof(global::System.Double);
            _typeTable[33] = typeof(global::System.Collections.Generic.List<global::JalleVik.Api.DataClass.CategoryPropertyData>);
            _typeTable[34] = typeof(global::System.Collections.Generic.List<global::System.String>);
            _typeTable[35] = typeof(global::System.Collections.Generic.List<global::JalleVik.Api.DataClass.HelloTuneData>);
            _typeTable[36] = typeof(global::JalleVik.Api.DataClass.HelloTuneData);
            _typeTable[37] = typeof(global::System.Collections.Generic.List<global::JalleVik.Api.DataClass.ItemData>);
            _typeTable[38] = typeof(global::JalleVik.Utility.PrameterHelperGoAlbumList);
            _typeTable[39] = typeof(global::System.ValueType);
            _typeTable[40] = typeof(global::System.Threading.CancellationToken);
            _typeTable[41] = typeof(global::JalleVik.Views.AlbumList);
            _typeTable[42] = typeof(global::Windows.UI.Xaml.Controls.Page);
            _typeTable[43] = typeof(global::Windows.UI.Xaml.Controls.UserControl);
            _typeTable[44] = typeof(global::JalleVik.ViewModel.CommonWebView);
            _typeTable[45] = typeof(global::JalleVik.Views.CommonWebView);
            _typeTable[46] = typeof(global::JalleVik.ViewModel.Profile);
            _typeTable[47] = typeof(global::JalleVik.Api.DataClass.ProfileData);
            _typeTable[48] = typeof(global::JalleVik.Utility.FacebookHelper);
            _typeTable[49] = typeof(global::JalleVik.Views.CreateProfile);
            _typeTable[50] = typeof(global::JalleVik.ViewModel.Dashboard);
            _typeTable[51] = typeof(global::DataBaseManager.Model.FeaturedItem);
            _typeTable[52] = typeof(global::JalleVik.Api.DataClass.FeatureData);
            _typeTable[53] = typeof(global::System.Collections.Generic.List<global::DataBaseManager.Model.FeaturedSection>);
            _typeTable[54] = typeof(global::DataBaseManager.Model.FeaturedSection);
            _typeTable[55] = typeof(global::System.Nullable<global::Windows.UI.Xaml.Thickness>);
            _typeTable[56] = typeof(global::System.Collections.Generic.List<global::DataBaseManager.Model.FeaturedItem>);
            _typeTable[57] = typeof(global::System.Nullable<global::System.Double>);
            _typeTable[58] = typeof(global::JalleVik.Utility.PivotTemplateConverter);
            _typeTable[59] = typeof(global::JalleVik.Views.Dashboard);
            _typeTable[60] = typeof(global::JalleVik.ViewModel.DefaultProfile);
            _typeTable[61] = typeof(global::JalleVik.Views.DefaultProfile);
            _typeTable[62] = typeof(global::JalleVik.Views.Language);
            _typeTable[63] = typeof(global::JalleVik.ViewModel.mainFrame);
            _typeTable[64] = typeof(global::JalleVik.Views.mainFrame);
            _typeTable[65] = typeof(global::JalleVik.ViewModel.MyAccount);
            _typeTable[66] = typeof(global::JalleVik.Api.DataClass.SubscriptionDataPackList);
            _typeTable[67] = typeof(global::JalleVik.Views.MyAccount);
            _typeTable[68] = typeof(global::JalleVik.ViewModel.MyAccountPromoCode);
            _typeTable[69] = typeof(global::JalleVik.Views.MyAccountPromoCode);
            _typeTable[70] = typeof(global::JalleVik.ViewModel.MyMusic.MusicCollectons);
            _typeTable[71] = typeof(global::JalleVik.Utility.PrameterHelperGoSongList);
            _typeTable[72] = typeof(global::JalleVik.ViewModel.IviewModel.IncrementalLoadingCollection<global::JalleVik.ViewModel.MyMusic.MusicCollectionByFilterSource, global::JalleVik.Api.DataClass.ItemData>);
            _typeTable[73] = typeof(global::JalleVik.Views.MyMusic.LikeCollection);
            _typeTable[74] = typeof(global::JalleVik.Views.MyMusic.MusicCollectons);
            _typeTable[75] = typeof(global::JalleVik.ViewModel.MyMusic.MyJourney);
            _typeTable[76] = typeof(global::JalleVik.Api.DataClass.SingleItemData);
            _typeTable[77] = typeof(global::JalleVik.Api.DataClass.MyJourney);
            _typeTable[78] = typeof(global::JalleVik.Views.MyMusic.MyJourney);
            _typeTable[79] = typeof(global::JalleVik.ViewModel.MyMusic.MyMusic);
            _typeTable[80] = typeof(global::JalleVik.Views.MyMusic.MyMusic);
            _typeTable[81] = typeof(global::JalleVik.ViewModel.MyMusic.MyPlaylists);
            _typeTable[82] = typeof(global::JalleVik.Views.MyMusic.MyPlaylists);
            _typeTable[83] = typeof(global::JalleVik.ViewModel.MyMusic.PurchaseList);
            _typeTable[84] = typeof(global::JalleVik.ViewModel.IviewModel.IncrementalLoadingCollection<global::JalleVik.ViewModel.MyMusic.PurchaseByFilterSource, global::JalleVik.Api.DataClass.ItemData>);
            _typeTable[85] = typeof(global::JalleVik.Views.MyMusic.PurchaseList);
            _typeTable[86] = typeof(global::JalleVik.ViewModel.MySettings.Support);
            _typeTable[87] = typeof(global::JalleVik.Views.MySettings.Support);
            _typeTable[88] = typeof(global::JalleVik.ViewModel.RadioStation);
            _typeTable[89] = typeof(global::JalleVik.ViewModel.IviewModel.IncrementalLoadingCollection<global::JalleVik.ViewModel.ViewAllRadioByFilterSource, global::JalleVik.Api.DataClass.ItemData>);
            _typeTable[90] = typeof(global::JalleVik.Views.RadioStation);
            _typeTable[91] = typeof(global::JalleVik.Views.RegionalMusic);
            _typeTable[92] = typeof(global::JalleVik.Api.MethodClass.DropdownData);
            _typeTable[93] = typeof(global::JalleVik.ViewModel.Register);
            _typeTable[94] = typeof(global::JalleVik.Views.Register);
            _typeTable[95] = typeof(global::JalleVik.ViewModel.Search);
            _typeTable[96] = typeof(global::Windows.UI.Xaml.DispatcherTimer);
            _typeTable[97] = typeof(global::JalleVik.Api.DataClass.ModSearchListItem);
            _typeTable[98] = typeof(global::JalleVik.Api.DataClass.ModSearch);
            _typeTable[99] = typeof(global::JalleVik.Views.Search);
            _typeTable[100] = typeof(global::JalleVik.ViewModel.SearchAlbumList);
            _typeTable[101] = typeof(global::JalleVik.ViewModel.IviewModel.IncrementalLoadingCollection<global::JalleVik.ViewModel.SearchAlbumList.SaerchAllAlbumByFilterSource, global::JalleVik.Api.DataClass.ItemData>);
            _typeTable[102] = typeof(global::JalleVik.Views.SearchAlbumList);
            _typeTable[103] = typeof(global::JalleVik.ViewModel.SearchSongList);
            _typeTable[104] = typeof(global::JalleVik.ViewModel.IviewModel.IncrementalLoadingCollection<global::JalleVik.ViewModel.SearchSongList.SaerchAllSongByFilterSource, global::JalleVik.Api.DataClass.ItemData>);
            _typeTable[105] = typeof(global::JalleVik.Views.SearchSongList);
            _typeTable[106] = typeof(global::JalleVik.ViewModel.Settings);
            _typeTable[107] = typeof(global::JalleVik.Views.Settings);
            _typeTable[108] = typeof(global::JalleVik.ViewModel.MySettings.AppSettings);
            _typeTable[109] = typeof(global::JalleVik.Views.MySettings.AppSettings);
            _typeTable[110] = typeof(global::JalleVik.ViewModel.MySettings.MusicPreference);
            _typeTable[111] = typeof(global::JalleVik.Views.MySettings.MusicPreference);
            _typeTable[112] = typeof(global::JalleVik.ViewModel.SongInfo);
            _typeTable[113] = typeof(global::JalleVik.Views.SongInfo);
            _typeTable[114] = typeof(global::JalleVik.ViewModel.SongList);
            _typeTable[115] = typeof(global::JalleVik.ViewModel.IviewModel.IncrementalLoadingCollection<global::JalleVik.ViewModel.ViewAllMusicByFilterSource, global::JalleVik.Api.DataClass.ItemData>);
            _typeTable[116] = typeof(global::JalleVik.Views.SongList);
            _typeTable[117] = typeof(global::JalleVik.Views.Splash);
            _typeTable[118] = typeof(global::JalleVik.ViewModel.Verify);
            _typeTable[119] = typeof(global::JalleVik.Views.Verification);
            _typeTable[120] = typeof(global::JalleVik.Controls.AlertPop);
            _typeTable[121] = typeof(global::Q42.WinRT.Controls.ImageExtensions);
            _typeTable[122] = typeof(global::System.Uri);
            _typeTable[123] = typeof(global::Windows.UI.Xaml.DependencyObject);
            _typeTable[124] = typeof(global::JalleVik.Controls.PopupItems.AddToPlaylist);
            _typeTable[125] = typeof(global::JalleVik.Controls.PopupItems.AlertPopup);
            _typeTable[126] = typeof(global::JalleVik.Controls.PopupItems.CallMePopup);
            _typeTable[127] = typeof(global::JalleVik.Controls.PopupItems.Confirmation);
            _typeTable[128] = typeof(global::JalleVik.Controls.PopupItems.DialogBox);
            _typeTable[129] = typeof(global::JalleVik.Controls.PopupItems.ErrorPopup);
            _typeTable[130] = typeof(global::JalleVik.Controls.PopupItems.HelloTunePopup);
            _typeTable[131] = typeof(global::JalleVik.Controls.PopupItems.InputPopup);
            _typeTable[132] = typeof(global::JalleVik.Controls.PopupItems.MySettings.DownloadSettingPopup);
            _typeTable[133] = typeof(global::JalleVik.Controls.PopupItems.MySettings.MusicSettingsPopup);
            _typeTable[134] = typeof(global::JalleVik.Controls.PopupItems.ProfileChange);
            _typeTable[135] = typeof(global::JalleVik.Controls.PopupItems.RegisterPopup);
            _typeTable[136] = typeof(global::JalleVik.Controls.PopupItems.RequestPopup);
        }
        private int LookupTypeIndexByName(string typeName)
        {
            if (_typeNameTable == null){InitTypeTables();}
            for(int i=0; i<_typeNameTable.Length; i++)
            {
                if(string.CompareOrdinal(_typeNameTable[i], typeName) == 0)
                {
                    return i;
                }
            }
            return -1;
        }

        private int LookupTypeIndexByType(Type type)
        {
            if (_typeTable == null) {InitTypeTables();}
            for(int i=0; i<_typeTable.Length; i++)
            {
                 if(type == _typeTable[i])
                {
                    return i;
                }
            }
            return -1;
        }

        private object Activate_0_TwoColumHelper() { return new global::JalleVik.Utility.TwoColumHelper(); }
        private object Activate_2_ThreeColumHelper() { return new global::JalleVik.Utility.ThreeColumHelper(); }
        private object Activate_3_NullToVisibilityConverter() { return new global::JalleVik.Utility.NullToVisibilityConverter(); }
        private object Activate_4_BoolToVisibilityConverter() { return new global::JalleVik.Utility.BoolToVisibilityConverter(); }
        private object Activate_5_ReverseBoolToVisibilityConverter() { return new global::JalleVik.Utility.ReverseBoolToVisibilityConverter(); }
        private object Activate_6_CountVisibilityConverter() { return new global::JalleVik.Utility.CountVisibilityConverter(); }
        private object Activate_7_CountReverseVisibilityConverter() { return new global::JalleVik.Utility.CountReverseVisibilityConverter(); }
        private object Activate_8_BoolTolikeStatusConverter() { return new global::JalleVik.Utility.BoolTolikeStatusConverter(); }
        private object Activate_9_StringToDownloadStatusConverter() { return new global::JalleVik.Utility.StringToDownloadStatusConverter(); }
        private object Activate_10_PLayerStringToDownloadIStatusConverter() { return new global::JalleVik.Utility.PLayerStringToDownloadIStatusConverter(); }
        private object Activate_11_StringToReDownloadConverter() { return new global::JalleVik.Utility.StringToReDownloadConverter(); }
        private object Activate_12_DownloadAndCancelVisibilityConverter() { return new global::JalleVik.Utility.DownloadAndCancelVisibilityConverter(); }
        private object Activate_13_MissingSongStringConverter() { return new global::JalleVik.Utility.MissingSongStringConverter(); }
        private object Activate_14_NameToTemplateConverter() { return new global::JalleVik.Utility.NameToTemplateConverter(); }
        private object Activate_17_AlbumList() { return new global::JalleVik.ViewModel.AlbumList(); }
        private object Activate_23_ItemData() { return new global::JalleVik.Api.DataClass.ItemData(); }
        private object Activate_25_ObservableCollection() { return new global::System.Collections.ObjectModel.ObservableCollection<global::JalleVik.Api.DataClass.ItemData>(); }
        private object Activate_26_Collection() { return new global::System.Collections.ObjectModel.Collection<global::JalleVik.Api.DataClass.ItemData>(); }
        private object Activate_29_CategoryPropertyData() { return new global::JalleVik.Api.DataClass.CategoryPropertyData(); }
        private object Activate_30_LocalizedTitle() { return new global::JalleVik.Api.DataClass.LocalizedTitle(); }
        private object Activate_33_List() { return new global::System.Collections.Generic.List<global::JalleVik.Api.DataClass.CategoryPropertyData>(); }
        private object Activate_34_List() { return new global::System.Collections.Generic.List<global::System.String>(); }
        private object Activate_35_List() { return new global::System.Collections.Generic.List<global::JalleVik.Api.DataClass.HelloTuneData>(); }
        private object Activate_36_HelloTuneData() { return new global::JalleVik.Api.DataClass.HelloTuneData(); }
        private object Activate_37_List() { return new global::System.Collections.Generic.List<global::JalleVik.Api.DataClass.ItemData>(); }
        private object Activate_41_AlbumList() { return new global::JalleVik.Views.AlbumList(); }
        private object Activate_44_CommonWebView() { return new global::JalleVik.ViewModel.CommonWebView(); }
        private object Activate_45_CommonWebView() { return new global::JalleVik.Views.CommonWebView(); }
        private object Activate_46_Profile() { return new global::JalleVik.ViewModel.Profile(); }
    }
}

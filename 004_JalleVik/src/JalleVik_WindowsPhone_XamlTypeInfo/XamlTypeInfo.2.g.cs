#pragma warning disable 1591

namespace JalleVik.JalleVik_WindowsPhone_XamlTypeInfo
{
    internal partial class XamlTypeInfoProvider
    {
        private global::Windows.UI.Xaml.Markup.IXamlType CreateXamlType(int typeIndex)
        {
            global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlSystemBaseType xamlType = null;
            global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlUserType userXamlType;

            string typeName = _typeNameTable[typeIndex];
            global::System.Type userType = _typeTable[typeIndex];

            switch (typeIndex)
            {
            case 0:
                {
                    userXamlType = new global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                    userXamlType.Activator = Activate_0_TwoColumHelper;
                    userXamlType.SetIsLocalType();
                    xamlType = userXamlType;
                }
                break;

            case 1:
                {
                    xamlType = new global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlSystemBaseType(typeName, userType);
                }
                break;

            case 2:
                {
                    userXamlType = new global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                    userXamlType.Activator = Activate_2_ThreeColumHelper;
                    userXamlType.SetIsLocalType();
                    xamlType = userXamlType;
                }
                break;

            case 3:
                {
                    userXamlType = new global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                    userXamlType.Activator = Activate_3_NullToVisibilityConverter;
                    userXamlType.SetIsLocalType();
                    xamlType = userXamlType;
                }
                break;

            case 4:
                {
                    userXamlType = new global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                    userXamlType.Activator = Activate_4_BoolToVisibilityConverter;
                    userXamlType.SetIsLocalType();
                    xamlType = userXamlType;
                }
                break;

            case 5:
                {
                    userXamlType = new global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                    userXamlType.Activator = Activate_5_ReverseBoolToVisibilityConverter;
                    userXamlType.SetIsLocalType();
                    xamlType = userXamlType;
                }
                break;

            case 6:
                {
                    userXamlType = new global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                    userXamlType.Activator = Activate_6_CountVisibilityConverter;
                    userXamlType.SetIsLocalType();
                    xamlType = userXamlType;
                }
                break;

            case 7:
                {
                    userXamlType = new global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                    userXamlType.Activator = Activate_7_CountReverseVisibilityConverter;
                    userXamlType.SetIsLocalType();
                    xamlType = userXamlType;
                }
                break;

            case 8:
                {
                    userXamlType = new global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                    userXamlType.Activator = Activate_8_BoolTolikeStatusConverter;
                    userXamlType.SetIsLocalType();
                    xamlType = userXamlType;
                }
                break;

            case 9:
                {
                    userXamlType = new global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                    userXamlType.Activator = Activate_9_StringToDownloadStatusConverter;
                    userXamlType.SetIsLocalType();
                    xamlType = userXamlType;
                }
                break;

            case 10:
                {
                    userXamlType = new global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                    userXamlType.Activator = Activate_10_PLayerStringToDownloadIStatusConverter;
                    userXamlType.SetIsLocalType();
                    xamlType = userXamlType;
                }
                break;

            case 11:
                {
                    userXamlType = new global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                    userXamlType.Activator = Activate_11_StringToReDownloadConverter;
                    userXamlType.SetIsLocalType();
                    xamlType = userXamlType;
                }
                break;

            case 12:
                {
                    userXamlType = new global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                    userXamlType.Activator = Activate_12_DownloadAndCancelVisibilityConverter;
                    userXamlType.SetIsLocalType();
                    xamlType = userXamlType;
                }
                break;

            case 13:
                {
                    userXamlType = new global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                    userXamlType.Activator = Activate_13_MissingSongStringConverter;
                    userXamlType.SetIsLocalType();
                    xamlType = userXamlType;
                }
                break;

            case 14:
                {
                    userXamlType = new global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.DataTemplateSelector"));
                    userXamlType.Activator = Activate_14_NameToTemplateConverter;
                    userXamlType.AddMemberName("SongLeftTemplate");
                    userXamlType.AddMemberName("SongRightTemplate");
                    userXamlType.AddMemberName("MoodTemplate");
                    userXamlType.AddMemberName("AlbumTemplate");
                    userXamlType.AddMemberName("ArtistTemplate");
                    userXamlType.AddMemberName("PlayListLeftTemplate");
                    userXamlType.AddMemberName("PlayListRightTemplate");
                    userXamlType.AddMemberName("DefaultTemplate");
                    userXamlType.SetIsLocalType();
                    xamlType = userXamlType;
                }
                break;

            case 15:
                {
                    xamlType = new global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlSystemBaseType(typeName, userType);
                }
                break;

            case 16:
                {
                    xamlType = new global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlSystemBaseType(typeName, userType);
                }
                break;

            case 17:
                {
                    userXamlType = new global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("JalleVik.ViewModel.IviewModel"));
                    userXamlType.Activator = Activate_17_AlbumList;
                    userXamlType.AddMemberName("ImageUrl");
                    userXamlType.AddMemberName("Isloading");
                    userXamlType.AddMemberName("Title");
                    userXamlType.AddMemberName("SelectMusic_Command");
                    userXamlType.AddMemberName("SelectedItem");
                    userXamlType.AddMemberName("ItemList");
                    userXamlType.AddMemberName("SongsAvailable");
                    userXamlType.AddMemberName("Param");
                    userXamlType.AddMemberName("TotalSongs");
                    userXamlType.AddMemberName("IsDataAvailable");
                    userXamlType.AddMemberName("RetryOrHome");
                    userXamlType.AddMemberName("ImgSource");
                    userXamlType.AddMemberName("TextContent");
                    userXamlType.AddMemberName("BtnContent");
                    userXamlType.AddMemberName("BtnParameter");
                    userXamlType.SetIsLocalType();
                    xamlType = userXamlType;
                }
                break;

            case 18:
                {
                    userXamlType = new global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("JalleVik.Api.ModelBase"));
                    userXamlType.AddMemberName("Token");
                    userXamlType.AddMemberName("isInDesignMode");
                    userXamlType.SetIsLocalType();
                    xamlType = userXamlType;
                }
                break;

            case 19:
                {
                    userXamlType = new global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                    userXamlType.AddMemberName("Error");
                    userXamlType.AddMemberName("ResponseStatus");
                    xamlType = userXamlType;
                }
                break;

            case 20:
                {
                    xamlType = new global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlSystemBaseType(typeName, userType);
                }
                break;

            case 21:
                {
                    xamlType = new global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlSystemBaseType(typeName, userType);
                }
                break;

            case 22:
                {
                    userXamlType = new global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                    userXamlType.SetIsReturnTypeStub();
                    userXamlType.SetIsLocalType();
                    xamlType = userXamlType;
                }
                break;

            case 23:
                {
                    userXamlType = new global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("JalleVik.Api.ModelBase"));
                    userXamlType.Activator = Activate_23_ItemData;
                    userXamlType.AddMemberName("IsDownloading");
                    userXamlType.AddMemberName("PageKey");
                    userXamlType.AddMemberName("CurrenPlayingSong");
                    userXamlType.AddMemberName("Downloadstatus");
                    userXamlType.AddMemberName("CurrentByte");
                    userXamlType.AddMemberName("Lang");
                    userXamlType.AddMemberName("Index");
                    userXamlType.AddMemberName("Total");
                    userXamlType.AddMemberName("Genre");
                    userXamlType.AddMemberName("LocalizedTitles");
                    userXamlType.AddMemberName("LikedTimestamp");
                    userXamlType.AddMemberName("Count");
                    userXamlType.AddMemberName("ContentLang");
                    userXamlType.AddMemberName("Exclusive");
                    userXamlType.AddMemberName("PurchaseUrl");
                    userXamlType.AddMemberName("DownloadUrl");
                    userXamlType.AddMemberName("Downloaded");
                    userXamlType.AddMemberName("Type");
                    userXamlType.AddMemberName("Publisher");
                    userXamlType.AddMemberName("Id");
                    userXamlType.AddMemberName("CpId");
                    userXamlType.AddMemberName("Rank");
                    userXamlType.AddMemberName("Title");
                    userXamlType.AddMemberName("MediumImage");
                    userXamlType.AddMemberName("ThumbnailUrl");
                    userXamlType.AddMemberName("ShortUrl");
                    userXamlType.AddMemberName("Rented");
                    userXamlType.AddMemberName("SmallImage");
                    userXamlType.AddMemberName("Modifieduserid");
                    userXamlType.AddMemberName("Cdate");
                    userXamlType.AddMemberName("RentedTimestamp");
                    userXamlType.AddMemberName("DownloadPrice");
                    userXamlType.AddMemberName("Singers");
                    userXamlType.AddMemberName("Liked");
                    userXamlType.AddMemberName("LargeImage");
                    userXamlType.AddMemberName("CropedImage");
                    userXamlType.AddMemberName("Mood");
                    userXamlType.AddMemberName("LastUpdated");
                    userXamlType.AddMemberName("Lyrics");
                    userXamlType.AddMemberName("Label");
                    userXamlType.AddMemberName("Deleted");
                    userXamlType.AddMemberName("PublishedYear");
                    userXamlType.AddMemberName("DownloadedTimestamp");
                    userXamlType.AddMemberName("Duration");
                    userXamlType.AddMemberName("Createuserid");
                    userXamlType.AddMemberName("ItemTypes");
                    userXamlType.AddMemberName("ReleaseDate");
                    userXamlType.AddMemberName("Composer");
                    userXamlType.AddMemberName("Director");
                    userXamlType.AddMemberName("Lyricists");
                    userXamlType.AddMemberName("Actors");
                    userXamlType.AddMemberName("Artist");
                    userXamlType.AddMemberName("Album");
                    userXamlType.AddMemberName("Formats");
                    userXamlType.AddMemberName("OstreamingUrl");
                    userXamlType.AddMemberName("Keywords");
                    userXamlType.AddMemberName("RadioEnabled");
                    userXamlType.AddMemberName("OStreamingQuality");
                    userXamlType.AddMemberName("StreamingPrice");
                    userXamlType.AddMemberName("Hellotunes");
                    userXamlType.AddMemberName("OriginalImage");
                    userXamlType.AddMemberName("RentUrl");
                    userXamlType.AddMemberName("SubtitleType");
                    userXamlType.AddMemberName("SubtitleId");
                    userXamlType.AddMemberName("AlbumRef");
                    userXamlType.AddMemberName("Subtitle");
                    userXamlType.AddMemberName("AvailableHLSBitRates");
                    userXamlType.AddMemberName("Followers");
                    userXamlType.AddMemberName("Offset");
                    userXamlType.AddMemberName("Subtype");
                    userXamlType.AddMemberName("Items");
                    userXamlType.AddMemberName("FinalStremUrl");
                    userXamlType.AddMemberName("ImageHeight");
                    userXamlType.AddMemberName("FullJson");
                    xamlType = userXamlType;
                }
                break;

            case 24:
                {
                    userXamlType = new global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("System.Collections.ObjectModel.ObservableCollection`1<JalleVik.Api.DataClass.ItemData>"));
                    userXamlType.CollectionAdd = VectorAdd_24_IncrementalLoadingCollection;
                    userXamlType.SetIsReturnTypeStub();
                    userXamlType.SetIsLocalType();
                    xamlType = userXamlType;
                }
                break;

            case 25:
                {
                    userXamlType = new global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("System.Collections.ObjectModel.Collection`1<JalleVik.Api.DataClass.ItemData>"));
                    userXamlType.Activator = Activate_25_ObservableCollection;
                    userXamlType.CollectionAdd = VectorAdd_25_ObservableCollection;
                    xamlType = userXamlType;
                }
                break;

            case 26:
                {
                    userXamlType = new global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                    userXamlType.Activator = Activate_26_Collection;
                    userXamlType.CollectionAdd = VectorAdd_26_Collection;
                    xamlType = userXamlType;
                }
                break;

            case 27:
                {
                    xamlType = new global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlSystemBaseType(typeName, userType);
                }
                break;

            case 28:
                {
                    xamlType = new global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlSystemBaseType(typeName, userType);
                }
                break;

            case 29:
                {
                    userXamlType = new global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("JalleVik.Api.ModelBase"));
                    userXamlType.Activator = Activate_29_CategoryPropertyData;
                    userXamlType.AddMemberName("Id");
                    userXamlType.AddMemberName("Title");
                    userXamlType.AddMemberName("Type");
                    xamlType = userXamlType;
                }
                break;

            case 30:
                {
                    userXamlType = new global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("JalleVik.Api.ModelBase"));
                    userXamlType.SetIsReturnTypeStub();
                    xamlType = userXamlType;
                }
                break;

            case 31:
                {
                    xamlType = new global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlSystemBaseType(typeName, userType);
                }
                break;

            case 32:
                {
                    xamlType = new global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlSystemBaseType(typeName, userType);
                }
                break;

            case 33:
                {
                    userXamlType = new global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                    userXamlType.CollectionAdd = VectorAdd_33_List;
                    userXamlType.SetIsReturnTypeStub();
                    xamlType = userXamlType;
                }
                break;

            case 34:
                {
                    userXamlType = new global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                    userXamlType.CollectionAdd = VectorAdd_34_List;
                    userXamlType.SetIsReturnTypeStub();
                    xamlType = userXamlType;
                }
                break;

            case 35:
                {
                    userXamlType = new global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                    userXamlType.CollectionAdd = VectorAdd_35_List;
                    userXamlType.SetIsReturnTypeStub();
                    xamlType = userXamlType;
                }
                break;

            case 36:
                {
                    userXamlType = new global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("JalleVik.Api.ModelBase"));
                    userXamlType.Activator = Activate_36_HelloTuneData;
                    userXamlType.AddMemberName("Title");
                    userXamlType.AddMemberName("Price");
                    userXamlType.AddMemberName("PurchaseUrl");
                    userXamlType.AddMemberName("Operator");
                    userXamlType.AddMemberName("PreviewUrl");
                    userXamlType.AddMemberName("Vcode");
                    xamlType = userXamlType;
                }
                break;

            case 37:
                {
                    userXamlType = new global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                    userXamlType.CollectionAdd = VectorAdd_37_List;
                    userXamlType.SetIsReturnTypeStub();
                    xamlType = userXamlType;
                }
                break;

            case 38:
                {
                    userXamlType = new global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("System.ValueType"));
                    userXamlType.SetIsReturnTypeStub();
                    userXamlType.SetIsLocalType();
                    xamlType = userXamlType;
                }
                break;

            case 39:
                {
                    xamlType = new global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                }
                break;

            case 40:
                {
                    userXamlType = new global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("System.ValueType"));
                    userXamlType.SetIsReturnTypeStub();
                    xamlType = userXamlType;
                }
                break;

            case 41:
                {
                    userXamlType = new global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.Page"));
                    userXamlType.Activator = Activate_41_AlbumList;
                    userXamlType.SetIsLocalType();
                    xamlType = userXamlType;
                }
                break;

            case 42:
                {
                    xamlType = new global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlSystemBaseType(typeName, userType);
                }
                break;

            case 43:
                {
                    xamlType = new global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlSystemBaseType(typeName, userType);
                }
                break;

            case 44:
                {
                    userXamlType = new global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("JalleVik.ViewModel.IviewModel"));
                    userXamlType.Activator = Activate_44_CommonWebView;
                    userXamlType.SetIsLocalType();
                    xamlType = userXamlType;
                }
                break;

            case 45:
                {
                    userXamlType = new global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.Page"));
                    userXamlType.Activator = Activate_45_CommonWebView;
                    userXamlType.SetIsLocalType();
                    xamlType = userXamlType;
                }
                break;

            case 46:
                {
                    userXamlType = new global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("JalleVik.ViewModel.IviewModel"));
                    userXamlType.Activator = Activate_46_Profile;
                    userXamlType.AddMemberName("UserName");
                    userXamlType.AddMemberName("UserImage");
                    userXamlType.AddMemberName("Profiledata");
                    userXamlType.AddMemberName("Title");
                    userXamlType.AddMemberName("ImageButton_Command");
                    userXamlType.AddMemberName("SkipButtonVisibility");
                    userXamlType.AddMemberName("SkipButton_Command");
                    userXamlType.AddMemberName("ObjFBHelper");
                    userXamlType.AddMemberName("FacebookButton_Command");
                    userXamlType.AddMemberName("ContinueButton_Command");
                    userXamlType.AddMemberName("Isloading");
                    userXamlType.SetIsLocalType();
                    xamlType = userXamlType;
                }
                break;

            case 47:
                {
                    userXamlType = new global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("JalleVik.Api.ModelBase"));
                    userXamlType.SetIsReturnTypeStub();
                    xamlType = userXamlType;
                }
                break;

            case 48:
                {
                    userXamlType = new global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                    userXamlType.SetIsReturnTypeStub();
                    userXamlType.SetIsLocalType();
                    xamlType = userXamlType;
                }
                break;

            case 49:
                {
                    userXamlType = new global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.Page"));
                    userXamlType.Activator = Activate_49_CreateProfile;
                    userXamlType.SetIsLocalType();
                    xamlType = userXamlType;
                }
                break;

            case 50:
                {
                    userXamlType = new global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("JalleVik.ViewModel.IviewModel"));
                    userXamlType.Activator = Activate_50_Dashboard;
                    userXamlType.AddMemberName("CollectionId");
                    userXamlType.AddMemberName("FeatureSelectedItem");
                    userXamlType.AddMemberName("Isloading");
                    userXamlType.AddMemberName("Language");
                    userXamlType.AddMemberName("dashboard");
                    userXamlType.AddMemberName("Media");
                    userXamlType.AddMemberName("ViewAll_Command");
                    userXamlType.AddMemberName("SelectMusic_Command");
                    userXamlType.SetIsLocalType();
                    xamlType = userXamlType;
                }
                break;

            case 51:
                {
                    userXamlType = new global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                    userXamlType.Activator = Activate_51_FeaturedItem;
                    userXamlType.AddMemberName("Index");
                    userXamlType.AddMemberName("Id");
                    userXamlType.AddMemberName("Image");
                    userXamlType.AddMemberName("Title");
                    userXamlType.AddMemberName("Type");
                    userXamlType.AddMemberName("SubType");
                    userXamlType.AddMemberName("Album");
                    userXamlType.AddMemberName("Total");
                    userXamlType.AddMemberName("ImageHeight");
                    xamlType = userXamlType;
                }
                break;

            case 52:
                {
                    userXamlType = new global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("JalleVik.Api.ModelBase"));
                    userXamlType.SetIsReturnTypeStub();
                    xamlType = userXamlType;
                }
                break;

            case 53:
                {
                    userXamlType = new global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                    userXamlType.CollectionAdd = VectorAdd_53_List;
                    userXamlType.SetIsReturnTypeStub();
                    xamlType = userXamlType;
                }
                break;

            case 54:
                {
                    userXamlType = new global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                    userXamlType.Activator = Activate_54_FeaturedSection;
                    userXamlType.AddMemberName("Id");
                    userXamlType.AddMemberName("Title");
                    userXamlType.AddMemberName("Type");
                    userXamlType.AddMemberName("SubType");
                    userXamlType.AddMemberName("Image");
                    userXamlType.AddMemberName("HeroImage");
                    userXamlType.AddMemberName("ItemTypes");
                    userXamlType.AddMemberName("ShowHeroImage");
                    userXamlType.AddMemberName("HeroMargin");
                    userXamlType.AddMemberName("Items");
                    xamlType = userXamlType;
                }
                break;

            case 55:
                {
                    userXamlType = new global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("System.ValueType"));
                    userXamlType.SetIsReturnTypeStub();
                    xamlType = userXamlType;
                }
                break;

            case 56:
                {
                    userXamlType = new global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                    userXamlType.CollectionAdd = VectorAdd_56_List;
                    userXamlType.SetIsReturnTypeStub();
                    xamlType = userXamlType;
                }
                break;

            case 57:
                {
                    userXamlType = new global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("System.ValueType"));
                    userXamlType.SetIsReturnTypeStub();
                    xamlType = userXamlType;
                }
                break;

            case 58:
                {
                    userXamlType = new global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.DataTemplateSelector"));
                    userXamlType.Activator = Activate_58_PivotTemplateConverter;
                    userXamlType.AddMemberName("FeatureTemplatere");
                    userXamlType.AddMemberName("DefaultTemplate");
                    userXamlType.SetIsLocalType();
                    xamlType = userXamlType;
                }
                break;

            case 59:
                {
                    userXamlType = new global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.Page"));
                    userXamlType.Activator = Activate_59_Dashboard;
                    userXamlType.SetIsLocalType();
                    xamlType = userXamlType;
                }
                break;

            case 60:
                {
                    userXamlType = new global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("JalleVik.ViewModel.IviewModel"));
                    userXamlType.Activator = Activate_60_DefaultProfile;
                    userXamlType.AddMemberName("UserName");
                    userXamlType.AddMemberName("UserImage");
                    userXamlType.AddMemberName("Profiledata");
                    userXamlType.AddMemberName("Title");
                    userXamlType.AddMemberName("ImageButton_Command");
                    userXamlType.AddMemberName("SkipButtonVisibility");
                    userXamlType.AddMemberName("SkipButton_Command");
                    userXamlType.AddMemberName("ObjFBHelper");
                    userXamlType.AddMemberName("FacebookButton_Command");
                    userXamlType.AddMemberName("ContinueButton_Command");
                    userXamlType.AddMemberName("Isloading");
                    userXamlType.SetIsLocalType();
                    xamlType = userXamlType;
                }
                break;

            case 61:
                {
                    userXamlType = new global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.Page"));
                    userXamlType.Activator = Activate_61_DefaultProfile;
                    userXamlType.SetIsLocalType();
                    xamlType = userXamlType;
                }
                break;

            case 62:
                {
                    userXamlType = new global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.Page"));
                    userXamlType.Activator = Activate_62_Language;
                    userXamlType.SetIsLocalType();
                    xamlType = userXamlType;
                }
                break;

            case 63:
                {
                    userXamlType = new global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("JalleVik.Api.ModelBase"));
                    userXamlType.Activator = Activate_63_mainFrame;
                    userXamlType.AddMemberName("Progressring");
                    userXamlType.AddMemberName("updatedata");
                    userXamlType.AddMemberName("CurrentHelloTune");
                    userXamlType.AddMemberName("upnextvisible");
                    userXamlType.AddMemberName("contentVisible");
                    userXamlType.AddMemberName("prevFp");
                    userXamlType.AddMemberName("prevMp");
                    userXamlType.AddMemberName("fullScreenPlayerOn");
                    userXamlType.AddMemberName("SliderPressed");
                    userXamlType.AddMemberName("CurrentSeekingPosition");
                    userXamlType.AddMemberName("CurrentSeekingValue");
                    userXamlType.AddMemberName("TotalDurationDisplay");
                    userXamlType.AddMemberName("TotalDuration");
                    userXamlType.AddMemberName("PlayPauseImage");
                    userXamlType.AddMemberName("IsSongPlayIconLoaderVisibility");
                    userXamlType.AddMemberName("PlayerMargin");
                    userXamlType.AddMemberName("SuscriptionVisibility");
                    userXamlType.AddMemberName("UpNext");
                    userXamlType.AddMemberName("SelectedSong");
                    userXamlType.AddMemberName("IsNextEnable");
                    userXamlType.AddMemberName("NextButtonIcon");
                    userXamlType.AddMemberName("IsPrevEnable");
                    userXamlType.AddMemberName("PrevButtonIcon");
                    userXamlType.AddMemberName("MediaLongTime");
                    userXamlType.AddMemberName("CurrentSong");
                    userXamlType.AddMemberName("PlayList");
                    userXamlType.AddMemberName("SongImage");
                    userXamlType.AddMemberName("IsDownloaded");
                    userXamlType.AddMemberName("SongTitle");
                    userXamlType.AddMemberName("SongAlbum");
                    userXamlType.SetIsLocalType();
                    xamlType = userXamlType;
                }
                break;

            case 64:
                {
                    userXamlType = new global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.Page"));
                    userXamlType.Activator = Activate_64_mainFrame;
                    userXamlType.SetIsLocalType();
                    xamlType = userXamlType;
                }
                break;

            case 65:
                {
                    userXamlType = new global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("JalleVik.ViewModel.IviewModel"));
                    userXamlType.Activator = Activate_65_MyAccount;
                    userXamlType.AddMemberName("ContentVisibility");
                    userXamlType.AddMemberName("MyPacks");
                    userXamlType.AddMemberName("EnterPromoCode_Command");
                    userXamlType.AddMemberName("ButtonAction_Command");
                    userXamlType.SetIsLocalType();
                    xamlType = userXamlType;
                }
                break;

            case 66:
                {
                    userXamlType = new global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("JalleVik.Api.ModelBase"));
                    userXamlType.SetIsReturnTypeStub();
                    xamlType = userXamlType;
                }
                break;

            case 67:
                {
                    userXamlType = new global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.Page"));
                    userXamlType.Activator = Activate_67_MyAccount;
                    userXamlType.SetIsLocalType();
                    xamlType = userXamlType;
                }
                break;

            case 68:
                {
                    userXamlType = new global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("JalleVik.ViewModel.IviewModel"));
                    userXamlType.Activator = Activate_68_MyAccountPromoCode;
                    userXamlType.AddMemberName("Isloading");
                    userXamlType.AddMemberName("PromoCode");
                    userXamlType.AddMemberName("ContinueButton_Command");
                    userXamlType.SetIsLocalType();
                    xamlType = userXamlType;
                }
                break;

            case 69:
                {
                    userXamlType = new global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.Page"));
                    userXamlType.Activator = Activate_69_MyAccountPromoCode;
                    userXamlType.SetIsLocalType();
                    xamlType = userXamlType;
                }
                break;

            case 70:
                {
                    userXamlType = new global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("JalleVik.ViewModel.IviewModel"));
                    userXamlType.Activator = Activate_70_MusicCollectons;
                    userXamlType.AddMemberName("PageContentVisibility");
                    userXamlType.AddMemberName("DownloadandCancelVisibility");
                    userXamlType.AddMemberName("SongsAvailable");
                    userXamlType.AddMemberName("RetryButton_Command");
                    userXamlType.AddMemberName("FilterText");
                    userXamlType.AddMemberName("param");
                    userXamlType.AddMemberName("DownloadedSong");
                    userXamlType.AddMemberName("SongImage");
                    userXamlType.AddMemberName("TotalSongs");
                    userXamlType.AddMemberName("MissingSongs");
                    userXamlType.AddMemberName("Title");
                    userXamlType.AddMemberName("DownloadMissingMessage");
                    userXamlType.AddMemberName("SelectedItem");
                    userXamlType.AddMemberName("IsPlaySongEnabled");
                    userXamlType.AddMemberName("IsDataAvailable");
                    userXamlType.AddMemberName("HeaderImage");
                    userXamlType.AddMemberName("PlayAllSong");
                    userXamlType.AddMemberName("DownloadandPlayButton_Command");
                    userXamlType.AddMemberName("Isloading");
                    userXamlType.AddMemberName("DownloadDetailVisibility");
                    userXamlType.AddMemberName("Items");
                    userXamlType.AddMemberName("HomePageButton");
                    userXamlType.SetIsLocalType();
                    xamlType = userXamlType;
                }
                break;

            case 71:
                {
                    userXamlType = new global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("System.ValueType"));
                    userXamlType.SetIsReturnTypeStub();
                    userXamlType.SetIsLocalType();
                    xamlType = userXamlType;
                }
                break;

            case 72:
                {
                    userXamlType = new global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("System.Collections.ObjectModel.ObservableCollection`1<JalleVik.Api.DataClass.ItemData>"));
                    userXamlType.CollectionAdd = VectorAdd_72_IncrementalLoadingCollection;
                    userXamlType.SetIsReturnTypeStub();
                    userXamlType.SetIsLocalType();
                    xamlType = userXamlType;
                }
                break;

            case 73:
                {
                    userXamlType = new global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.Page"));
                    userXamlType.Activator = Activate_73_LikeCollection;
                    userXamlType.SetIsLocalType();
                    xamlType = userXamlType;
                }
                break;

            case 74:
                {
                    userXamlType = new global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.Page"));
                    userXamlType.Activator = Activate_74_MusicCollectons;
                    userXamlType.SetIsLocalType();
                    xamlType = userXamlType;
                }
                break;

            case 75:
                {
                    userXamlType = new global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("JalleVik.ViewModel.IviewModel"));
                    userXamlType.Activator = Activate_75_MyJourney;
                    userXamlType.AddMemberName("SelectedValue");
                    userXamlType.AddMemberName("IsDataAvailable");
                    userXamlType.AddMemberName("HeaderImage");
                    userXamlType.AddMemberName("ContentVisibility");
                    userXamlType.AddMemberName("Isloading");
                    userXamlType.AddMemberName("Items");
                    userXamlType.AddMemberName("RetryButton_Command");
                    userXamlType.AddMemberName("HomePageButton");
                    userXamlType.SetIsLocalType();
                    xamlType = userXamlType;
                }
                break;

            case 76:
                {
                    userXamlType = new global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("JalleVik.Api.ModelBase"));
                    userXamlType.SetIsReturnTypeStub();
                    xamlType = userXamlType;
                }
                break;

            case 77:
                {
                    userXamlType = new global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("JalleVik.Api.ModelBase"));
                    userXamlType.SetIsReturnTypeStub();
                    xamlType = userXamlType;
                }
                break;

            case 78:
                {
                    userXamlType = new global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.Page"));
                    userXamlType.Activator = Activate_78_MyJourney;
                    userXamlType.SetIsLocalType();
                    xamlType = userXamlType;
                }
                break;

            case 79:
                {
                    userXamlType = new global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("JalleVik.ViewModel.IviewModel"));
                    userXamlType.Activator = Activate_79_MyMusic;
                    userXamlType.AddMemberName("SelectedItem");
                    userXamlType.AddMemberName("Isloading");
                    userXamlType.AddMemberName("SongsAvailable");
                    userXamlType.AddMemberName("RetryButton_Command");
                    userXamlType.AddMemberName("Items");
                    userXamlType.SetIsLocalType();
                    xamlType = userXamlType;
                }
                break;

            case 80:
                {
                    userXamlType = new global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.Page"));
                    userXamlType.Activator = Activate_80_MyMusic;
                    userXamlType.SetIsLocalType();
                    xamlType = userXamlType;
                }
                break;

            case 81:
                {
                    userXamlType = new global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("JalleVik.ViewModel.IviewModel"));
                    userXamlType.Activator = Activate_81_MyPlaylists;
                    userXamlType.AddMemberName("PageImage");
                    userXamlType.AddMemberName("SongsAvailable");
                    userXamlType.AddMemberName("IsDataAvailable");
                    userXamlType.AddMemberName("DeleteButton_Command");
                    userXamlType.AddMemberName("RetryButton_Command");
                    userXamlType.AddMemberName("Param");
                    userXamlType.AddMemberName("SelectedItem");
                    userXamlType.AddMemberName("Songs");
                    userXamlType.AddMemberName("HomePageButton");
                    userXamlType.AddMemberName("Isloading");
                    userXamlType.SetIsLocalType();
                    xamlType = userXamlType;
                }
                break;

            case 82:
                {
                    userXamlType = new global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.Page"));
                    userXamlType.Activator = Activate_82_MyPlaylists;
                    userXamlType.SetIsLocalType();
                    xamlType = userXamlType;
                }
                break;

            case 83:
                {
                    userXamlType = new global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("JalleVik.ViewModel.IviewModel"));
                    userXamlType.Activator = Activate_83_PurchaseList;
                    userXamlType.AddMemberName("PageContentVisibility");
                    userXamlType.AddMemberName("DownloadandCancelVisibility");
                    userXamlType.AddMemberName("SongsAvailable");
                    userXamlType.AddMemberName("IsPlaySongEnabled");
                    userXamlType.AddMemberName("RetryButton_Command");
                    userXamlType.AddMemberName("HomePageButton");
                    userXamlType.AddMemberName("FilterText");
                    userXamlType.AddMemberName("param");
                    userXamlType.AddMemberName("DownloadedSong");
                    userXamlType.AddMemberName("SongImage");
                    userXamlType.AddMemberName("TotalSongs");
                    userXamlType.AddMemberName("MissingSongs");
                    userXamlType.AddMemberName("Title");
                    userXamlType.AddMemberName("DownloadMissingMessage");
                    userXamlType.AddMemberName("SelectedItem");
                    userXamlType.AddMemberName("PlayAllSong");
                    userXamlType.AddMemberName("DownloadandPlayButton_Command");
                    userXamlType.AddMemberName("Isloading");
                    userXamlType.AddMemberName("IsDataAvailable");
                    userXamlType.AddMemberName("IsNetworkMessageVisibility");
                    userXamlType.AddMemberName("Items");
                    userXamlType.SetIsLocalType();
                    xamlType = userXamlType;
                }
                break;

            case 84:
                {
                    userXamlType = new global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("System.Collections.ObjectModel.ObservableCollection`1<JalleVik.Api.DataClass.ItemData>"));
                    userXamlType.CollectionAdd = VectorAdd_84_IncrementalLoadingCollection;
                    userXamlType.SetIsReturnTypeStub();
                    userXamlType.SetIsLocalType();
                    xamlType = userXamlType;
                }
                break;

            case 85:
                {
                    userXamlType = new global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.Page"));
                    userXamlType.Activator = Activate_85_PurchaseList;
                    userXamlType.SetIsLocalType();
                    xamlType = userXamlType;
                }
                break;

            case 86:
                {
                    userXamlType = new global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("JalleVik.ViewModel.IviewModel"));
                    userXamlType.Activator = Activate_86_Support;
                    userXamlType.AddMemberName("Isopen");
                    userXamlType.AddMemberName("SkipButtonVisibility");
                    userXamlType.AddMemberName("Button_Command");
                    userXamlType.SetIsLocalType();
                    xamlType = userXamlType;
                }
                break;

            case 87:
                {
                    userXamlType = new global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.Page"));
                    userXamlType.Activator = Activate_87_Support;
                    userXamlType.SetIsLocalType();
                    xamlType = userXamlType;
                }
                break;

            case 88:
                {
                    userXamlType = new global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("JalleVik.ViewModel.IviewModel"));
                    userXamlType.Activator = Activate_88_RadioStation;
                    userXamlType.AddMemberName("ImageUrl");
                    userXamlType.AddMemberName("ContentVisibility");
                    userXamlType.AddMemberName("Isloading");
                    userXamlType.AddMemberName("Data");
                    userXamlType.AddMemberName("RetryButton_Command");
                    userXamlType.AddMemberName("SelectedItem");
                    userXamlType.SetIsLocalType();
                    xamlType = userXamlType;
                }
                break;

            case 89:
                {
                    userXamlType = new global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("System.Collections.ObjectModel.ObservableCollection`1<JalleVik.Api.DataClass.ItemData>"));
                    userXamlType.CollectionAdd = VectorAdd_89_IncrementalLoadingCollection;
                    userXamlType.SetIsReturnTypeStub();
                    userXamlType.SetIsLocalType();
                    xamlType = userXamlType;
                }
                break;

            case 90:
                {
                    userXamlType = new global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.Page"));
                    userXamlType.Activator = Activate_90_RadioStation;
                    userXamlType.SetIsLocalType();
                    xamlType = userXamlType;
                }
                break;

            case 91:
                {
                    userXamlType = new global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.Page"));
                    userXamlType.Activator = Activate_91_RegionalMusic;
                    userXamlType.AddMemberName("seletedData");
                    userXamlType.SetIsLocalType();
                    xamlType = userXamlType;
                }
                break;

            case 92:
                {
                    userXamlType = new global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("JalleVik.Api.ModelBase"));
                    userXamlType.SetIsReturnTypeStub();
                    xamlType = userXamlType;
                }
                break;

            case 93:
                {
                    userXamlType = new global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("JalleVik.ViewModel.IviewModel"));
                    userXamlType.Activator = Activate_93_Register;
                    userXamlType.AddMemberName("ProfileData");
                    userXamlType.AddMemberName("SkipButton_Command");
                    userXamlType.AddMemberName("ContinueButton_Command");
                    userXamlType.AddMemberName("MobileNumber");
                    userXamlType.AddMemberName("Isloading");
                    userXamlType.SetIsLocalType();
                    xamlType = userXamlType;
                }
                break;

            case 94:
                {
                    userXamlType = new global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.Page"));
                    userXamlType.Activator = Activate_94_Register;
                    userXamlType.SetIsLocalType();
                    xamlType = userXamlType;
                }
                break;

            case 95:
                {
                    userXamlType = new global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("JalleVik.ViewModel.IviewModel"));
                    userXamlType.Activator = Activate_95_Search;
                    userXamlType.AddMemberName("RetryButton_Command");
                    userXamlType.AddMemberName("SearchContent");
                    userXamlType.AddMemberName("Timer");
                    userXamlType.AddMemberName("SelectedItem");
                    userXamlType.AddMemberName("Isloading");
                    userXamlType.AddMemberName("Items");
                    userXamlType.AddMemberName("ContentVisibility");
                    userXamlType.AddMemberName("BottomTextVisibility");
                    userXamlType.AddMemberName("SearchText");
                    userXamlType.SetIsLocalType();
                    xamlType = userXamlType;
                }
                break;

            case 96:
                {
                    xamlType = new global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlSystemBaseType(typeName, userType);
                }
                break;

            case 97:
                {
                    userXamlType = new global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                    userXamlType.SetIsReturnTypeStub();
                    xamlType = userXamlType;
                }
                break;

            case 98:
                {
                    userXamlType = new global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("JalleVik.Api.ModelBase"));
                    userXamlType.SetIsReturnTypeStub();
                    xamlType = userXamlType;
                }
                break;

            case 99:
                {
                    userXamlType = new global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.Page"));
                    userXamlType.Activator = Activate_99_Search;
                    userXamlType.SetIsLocalType();
                    xamlType = userXamlType;
                }
                break;

            case 100:
                {
                    userXamlType = new global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("JalleVik.ViewModel.IviewModel"));
                    userXamlType.Activator = Activate_100_SearchAlbumList;
                    userXamlType.AddMemberName("SelectedItem");
                    userXamlType.AddMemberName("Isloading");
                    userXamlType.AddMemberName("SongsAvailable");
                    userXamlType.AddMemberName("RetryOrHome");
                    userXamlType.AddMemberName("IsDataAvailable");
                    userXamlType.AddMemberName("ImgSource");
                    userXamlType.AddMemberName("TextContent");
                    userXamlType.AddMemberName("BtnContent");
                    userXamlType.AddMemberName("BtnParameter");
                    userXamlType.AddMemberName("Param");
                    userXamlType.AddMemberName("Title");
                    userXamlType.AddMemberName("TotalSongs");
                    userXamlType.AddMemberName("ItemList");
                    userXamlType.SetIsLocalType();
                    xamlType = userXamlType;
                }
                break;

            case 101:
                {
                    userXamlType = new global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("System.Collections.ObjectModel.ObservableCollection`1<JalleVik.Api.DataClass.ItemData>"));
                    userXamlType.CollectionAdd = VectorAdd_101_IncrementalLoadingCollection;
                    userXamlType.SetIsReturnTypeStub();
                    userXamlType.SetIsLocalType();
                    xamlType = userXamlType;
                }
                break;

            case 102:
                {
                    userXamlType = new global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.Page"));
                    userXamlType.Activator = Activate_102_SearchAlbumList;
                    userXamlType.SetIsLocalType();
                    xamlType = userXamlType;
                }
                break;

            case 103:
                {
                    userXamlType = new global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("JalleVik.ViewModel.IviewModel"));
                    userXamlType.Activator = Activate_103_SearchSongList;
                    userXamlType.AddMemberName("SelectedItem");
                    userXamlType.AddMemberName("RetryOrHome");
                    userXamlType.AddMemberName("ImgSource");
                    userXamlType.AddMemberName("TextContent");
                    userXamlType.AddMemberName("BtnContent");
                    userXamlType.AddMemberName("BtnParameter");
                    userXamlType.AddMemberName("IsDataAvailable");
                    userXamlType.AddMemberName("Isloading");
                    userXamlType.AddMemberName("SongsAvailable");
                    userXamlType.AddMemberName("Param");
                    userXamlType.AddMemberName("TotalSongs");
                    userXamlType.AddMemberName("Title");
                    userXamlType.AddMemberName("ItemList");
                    userXamlType.SetIsLocalType();
                    xamlType = userXamlType;
                }
                break;

            case 104:
                {
                    userXamlType = new global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("System.Collections.ObjectModel.ObservableCollection`1<JalleVik.Api.DataClass.ItemData>"));
                    userXamlType.CollectionAdd = VectorAdd_104_IncrementalLoadingCollection;
                    userXamlType.SetIsReturnTypeStub();
                    userXamlType.SetIsLocalType();
                    xamlType = userXamlType;
                }
                break;

            case 105:
                {
                    userXamlType = new global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.Page"));
                    userXamlType.Activator = Activate_105_SearchSongList;
                    userXamlType.SetIsLocalType();
                    xamlType = userXamlType;
                }
                break;

            case 106:
                {
                    userXamlType = new global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("JalleVik.ViewModel.IviewModel"));
                    userXamlType.Activator = Activate_106_Settings;
                    userXamlType.AddMemberName("Profiledata");
                    userXamlType.AddMemberName("Name");
                    userXamlType.AddMemberName("UserImage");
                    userXamlType.AddMemberName("RegisterButton_Command");
                    userXamlType.AddMemberName("Isloading");
                    userXamlType.SetIsLocalType();
                    xamlType = userXamlType;
                }
                break;

            case 107:
                {
                    userXamlType = new global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.Page"));
                    userXamlType.Activator = Activate_107_Settings;
                    userXamlType.SetIsLocalType();
                    xamlType = userXamlType;
                }
                break;

            case 108:
                {
                    userXamlType = new global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("JalleVik.ViewModel.IviewModel"));
                    userXamlType.Activator = Activate_108_AppSettings;
                    userXamlType.AddMemberName("ProfileData");
                    userXamlType.AddMemberName("Isloading");
                    userXamlType.AddMemberName("ResetButtonVisibility");
                    userXamlType.AddMemberName("UserLanguage");
                    userXamlType.AddMemberName("Notification");
                    userXamlType.AddMemberName("Playlist");
                    userXamlType.AddMemberName("Network");
                    userXamlType.AddMemberName("Button_Command");
                    userXamlType.SetIsLocalType();
                    xamlType = userXamlType;
                }
                break;

            case 109:
                {
                    userXamlType = new global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.Page"));
                    userXamlType.Activator = Activate_109_AppSettings;
                    userXamlType.SetIsLocalType();
                    xamlType = userXamlType;
                }
                break;

            case 110:
                {
                    userXamlType = new global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("JalleVik.ViewModel.IviewModel"));
                    userXamlType.Activator = Activate_110_MusicPreference;
                    userXamlType.AddMemberName("Isloading");
                    userXamlType.AddMemberName("DropdownStreamData");
                    userXamlType.AddMemberName("RegionLanguage");
                    userXamlType.AddMemberName("DropdownDownloadData");
                    userXamlType.AddMemberName("DownloadButton_Command");
                    userXamlType.SetIsLocalType();
                    xamlType = userXamlType;
                }
                break;

            case 111:
                {
                    userXamlType = new global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.Page"));
                    userXamlType.Activator = Activate_111_MusicPreference;
                    userXamlType.SetIsLocalType();
                    xamlType = userXamlType;
                }
                break;

            case 112:
                {
                    userXamlType = new global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("JalleVik.ViewModel.IviewModel"));
                    userXamlType.Activator = Activate_112_SongInfo;
                    userXamlType.AddMemberName("ImageUrl");
                    userXamlType.AddMemberName("Title");
                    userXamlType.AddMemberName("Isloading");
                    userXamlType.AddMemberName("SelectedItem");
                    userXamlType.AddMemberName("Data");
                    userXamlType.SetIsLocalType();
                    xamlType = userXamlType;
                }
                break;

            case 113:
                {
                    userXamlType = new global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.Page"));
                    userXamlType.Activator = Activate_113_SongInfo;
                    userXamlType.SetIsLocalType();
                    xamlType = userXamlType;
                }
                break;

            case 114:
                {
                    userXamlType = new global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("JalleVik.ViewModel.IviewModel"));
                    userXamlType.Activator = Activate_114_SongList;
                    userXamlType.AddMemberName("HomePageButton");
                    userXamlType.AddMemberName("SongsAvailable");
                    userXamlType.AddMemberName("IsDataAvailable");
                    userXamlType.AddMemberName("DownloadandCancelVisibility");
                    userXamlType.AddMemberName("RetryButton_Command");
                    userXamlType.AddMemberName("PageContentVisibility");
                    userXamlType.AddMemberName("Isloading");
                    userXamlType.AddMemberName("DownloadedSong");
                    userXamlType.AddMemberName("Data");
                    userXamlType.AddMemberName("SongID");
                    userXamlType.AddMemberName("SongImage");
                    userXamlType.AddMemberName("TotalSongs");
                    userXamlType.AddMemberName("Title");
                    userXamlType.AddMemberName("IsPlaySongEnabled");
                    userXamlType.AddMemberName("Param");
                    userXamlType.AddMemberName("ItemSelected");
                    userXamlType.AddMemberName("PlayAllSong");
                    userXamlType.AddMemberName("Downloadandplay_Command");
                    userXamlType.AddMemberName("Download_Command");
                    userXamlType.AddMemberName("SelectMusic_Command");
                    userXamlType.SetIsLocalType();
                    xamlType = userXamlType;
                }
                break;

            case 115:
                {
                    userXamlType = new global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("System.Collections.ObjectModel.ObservableCollection`1<JalleVik.Api.DataClass.ItemData>"));
                    userXamlType.CollectionAdd = VectorAdd_115_IncrementalLoadingCollection;
                    userXamlType.SetIsReturnTypeStub();
                    userXamlType.SetIsLocalType();
                    xamlType = userXamlType;
                }
                break;

            case 116:
                {
                    userXamlType = new global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.Page"));
                    userXamlType.Activator = Activate_116_SongList;
                    userXamlType.SetIsLocalType();
                    xamlType = userXamlType;
                }
                break;

            case 117:
                {
                    userXamlType = new global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.Page"));
                    userXamlType.Activator = Activate_117_Splash;
                    userXamlType.SetIsLocalType();
                    xamlType = userXamlType;
                }
                break;

            case 118:
                {
                    userXamlType = new global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("JalleVik.ViewModel.IviewModel"));
                    userXamlType.Activator = Activate_118_Verify;
                    userXamlType.AddMemberName("BackgroundColor");
                    userXamlType.AddMemberName("EnableVisibility");
                    userXamlType.AddMemberName("TimeCounter");
                    userXamlType.AddMemberName("Time");
                    userXamlType.AddMemberName("Timer");
                    userXamlType.AddMemberName("ProfileData");
                    userXamlType.AddMemberName("SkipButton_Command");
                    userXamlType.AddMemberName("CallmeButton_Command");
                    userXamlType.AddMemberName("ContinueButton_Command");
                    userXamlType.AddMemberName("ResendPinButton_Command");
                    userXamlType.AddMemberName("MobileNumber");
                    userXamlType.AddMemberName("VerifyPinNumber");
                    userXamlType.AddMemberName("Isloading");
                    userXamlType.AddMemberName("CallMsgVisibility");
                    userXamlType.SetIsLocalType();
                    xamlType = userXamlType;
                }
                break;

            case 119:
                {
                    userXamlType = new global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.Page"));
                    userXamlType.Activator = Activate_119_Verification;
                    userXamlType.SetIsLocalType();
                    xamlType = userXamlType;
                }
                break;

            case 120:
                {
                    userXamlType = new global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                    userXamlType.SetIsLocalType();
                    xamlType = userXamlType;
                }
                break;

            case 121:
                {
                    userXamlType = new global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                    userXamlType.AddMemberName("CacheUri");
                    xamlType = userXamlType;
                }
                break;

            case 122:
                {
                    userXamlType = new global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                    userXamlType.SetIsReturnTypeStub();
                    xamlType = userXamlType;
                }
                break;

            case 123:
                {
                    xamlType = new global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlSystemBaseType(typeName, userType);
                }
                break;

            case 124:
                {
                    userXamlType = new global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                    userXamlType.SetIsLocalType();
                    xamlType = userXamlType;
                }
                break;

            case 125:
                {
                    userXamlType = new global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                    userXamlType.Activator = Activate_125_AlertPopup;
                    userXamlType.SetIsLocalType();
                    xamlType = userXamlType;
                }
                break;

            case 126:
                {
                    userXamlType = new global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                    userXamlType.SetIsLocalType();
                    xamlType = userXamlType;
                }
                break;

            case 127:
                {
                    userXamlType = new global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                    userXamlType.SetIsLocalType();
                    xamlType = userXamlType;
                }
                break;

            case 128:
                {
                    userXamlType = new global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                    userXamlType.SetIsLocalType();
                    xamlType = userXamlType;
                }
                break;

            case 129:
                {
                    userXamlType = new global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                    userXamlType.SetIsLocalType();
                    xamlType = userXamlType;
                }
                break;

            case 130:
                {
                    userXamlType = new global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                    userXamlType.AddMemberName("url");
                    userXamlType.SetIsLocalType();
                    xamlType = userXamlType;
                }
                break;

            case 131:
                {
                    userXamlType = new global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                    userXamlType.SetIsLocalType();
                    xamlType = userXamlType;
                }
                break;

            case 132:
                {
                    userXamlType = new global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                    userXamlType.AddMemberName("selecteddata");
                    userXamlType.SetIsLocalType();
                    xamlType = userXamlType;
                }
                break;

            case 133:
                {
                    userXamlType = new global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                    userXamlType.AddMemberName("selecteddata");
                    userXamlType.SetIsLocalType();
                    xamlType = userXamlType;
                }
                break;

            case 134:
                {
                    userXamlType = new global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                    userXamlType.Activator = Activate_134_ProfileChange;
                    userXamlType.SetIsLocalType();
                    xamlType = userXamlType;
                }
                break;

            case 135:
                {
                    userXamlType = new global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                    userXamlType.Activator = Activate_135_RegisterPopup;
                    userXamlType.SetIsLocalType();
                    xamlType = userXamlType;
                }
                break;

            case 136:
                {
                    userXamlType = new global::JalleVik.JalleVik_WindowsPhone_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                    userXamlType.SetIsLocalType();
                    xamlType = userXamlType;
                }
                break;

            }
            return xamlType;
        }
    }
}

#pragma warning restore 1591

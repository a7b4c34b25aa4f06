/*
 * Models one catalogue entry: its metadata, image and media URLs, person and category references,
 * and UI state for lists and downloads. Only six setters (IsDownloading, PageKey,
 * CurrenPlayingSong, Downloadstatus, CurrentByte and Liked) pass their own name to
 * RaisePropertyChanged from ModelBase, so only changes to those are announced and every other
 * property assigns silently. CropedImage is recomputed from LargeImage on each read, and Items
 * makes the type recursive, so one entry can carry a nested list of entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Windows.UI.Xaml;

namespace JalleVik.Api.DataClass
{
    public class ItemData : ModelBase
    {
        /// <summary>
        /// Stored as a XAML Visibility value rather than a bool, so a binding can apply it
        /// directly; it starts Collapsed.
        /// </summary>
        Visibility _isDownloading = Visibility.Collapsed;

        public Visibility IsDownloading
        {
            get { return _isDownloading; }
            set 
            { 
                _isDownloading = value;
                RaisePropertyChanged("IsDownloading");
            }
        }

        /// <summary>
        /// Starts as the string "No" rather than null; any other text can be assigned, since no
        /// fixed set of values is enforced.
        /// </summary>
        string downloadstatus = "No";
        private string pageKey;

        public string PageKey
        {
            get { return pageKey; }
            set 
            { 
                pageKey = value;
                RaisePropertyChanged("PageKey");
            }
        }
        /// <summary>
        /// The spelling CurrenPlayingSong is also the string passed to RaisePropertyChanged, so any
        /// binding path must use that exact spelling.
        /// </summary>
        private bool _currenPlayingSong;

        public bool CurrenPlayingSong
        {
            get { return _currenPlayingSong; }
            set 
            { 
                _currenPlayingSong = value;
                RaisePropertyChanged("CurrenPlayingSong");

            }
        }

        public string Downloadstatus
        {
            get { return downloadstatus; }
            set
                {
                    downloadstatus = value;
                    RaisePropertyChanged("Downloadstatus");
                }
        }


        /// <summary>
        /// An int, so the largest count it holds is 2,147,483,647; larger byte counts cannot be
        /// represented.
        /// </summary>
        private int currentByte;

        public int CurrentByte
        {
            get
            { return currentByte; }
            set
            { currentByte = value; RaisePropertyChanged("CurrentByte"); }
        }

        private string _lang;

        public string Lang
        {
            get { return _lang; }
            set { _lang = value; }
        }
        /// <summary>
        /// Index, Total and Count are plain ints that default to 0 and notify nobody when changed.
        /// </summary>
        private int _index;
        
        public int Index
        {
            get { return _index; }
            set { _index = value; }
        }
        private int _total;

        public int Total
        {
            get { return _total; }
            set { _total = value; }
        }
        /// <summary>
        /// Genre, Mood, Director, Artist and AlbumRef each hold one CategoryPropertyData, while
        /// Singers, Composer, Lyricists and Actors hold lists of them; all start null.
        /// </summary>
        private CategoryPropertyData _genre;

        public CategoryPropertyData Genre
        {
            get { return _genre; }
            set { _genre = value; }
        }
        private LocalizedTitle _localizedTitles;

        public LocalizedTitle LocalizedTitles
        {
            get { return _localizedTitles; }
            set { _localizedTitles = value; }
        }
        /// <summary>
        /// The timestamp properties (LikedTimestamp, Cdate, RentedTimestamp, DownloadedTimestamp,
        /// ReleaseDate) are raw longs; this class applies no unit or time-zone conversion.
        /// </summary>
        private long _likedTimestamp;

        public long LikedTimestamp
        {
            get { return _likedTimestamp; }
            set { _likedTimestamp = value; }
        }
        private int _count;

        public int Count
        {
            get { return _count; }
            set { _count = value; }
        }
        private string _contentLang;

        public string ContentLang
        {
            get { return _contentLang; }
            set { _contentLang = value; }
        }
        private bool _exclusive;

        public bool Exclusive
        {
            get { return _exclusive; }
            set { _exclusive = value; }
        }
        private string _purchaseUrl;

        public string PurchaseUrl
        {
            get { return _purchaseUrl; }
            set { _purchaseUrl = value; }
        }
        private string _downloadUrl;

        public string DownloadUrl
        {
            get { return _downloadUrl; }
            set { _downloadUrl = value; }
        }
        /// <summary>
        /// Downloaded and Rented are ints rather than bools, so any integer is stored as given, not
        /// only 0 or 1.
        /// </summary>
        private int _downloaded;

        public int Downloaded
        {
            get { return _downloaded; }
            set { _downloaded = value; }
        }
        private string _type;

        public string Type
        {
            get { return _type; }
            set { _type = value; }
        }
        private string _publisher;

        public string Publisher
        {
            get { return _publisher; }
            set { _publisher = value; }
        }
        private string _id;

        public string Id
        {
            get { return _id; }
            set { _id = value; }
        }
        private string _cpId;

        public string CpId
        {
            get { return _cpId; }
            set { _cpId = value; }
        }
        /// <summary>
        /// A double, so fractional rank values are kept.
        /// </summary>
        private double _rank;

        public double Rank
        {
            get { return _rank; }
            set { _rank = value; }
        }
        /// <summary>
        /// Starts as an empty string while the other strings start null, so Title reads non-null
        /// until null is explicitly assigned.
        /// </summary>
        private string _title = "";

        public string Title
        {
            get { return _title; }
            set { _title = value; }
        }
        private string _mediumImage;

        public string MediumImage
        {
            get { return _mediumImage; }
            set { _mediumImage = value; }
        }
        private string _thumbnailUrl;

        public string ThumbnailUrl
        {
            get { return _thumbnailUrl; }
            set { _thumbnailUrl = value; }
        }
        private string _shortUrl;

        public string ShortUrl
        {
            get { return _shortUrl; }
            set { _shortUrl = value; }
        }
        private int _rented;

        public int Rented
        {
            get { return _rented; }
            set { _rented = value; }
        }
        private string _smallImage;

        public string SmallImage
        {
            get { return _smallImage; }
            set { _smallImage = value; }
        }
        /// <summary>
        /// Modifieduserid and LastUpdated are typed object and keep whatever value is assigned;
        /// readers must cast them.
        /// </summary>
        private object _modifieduserid;

        public object Modifieduserid
        {
            get { return _modifieduserid; }
            set { _modifieduserid = value; }
        }
        private long _cdate;

        public long Cdate
        {
            get { return _cdate; }
            set { _cdate = value; }
        }
        private long _rentedTimestamp;

        public long RentedTimestamp
        {
            get { return _rentedTimestamp; }
            set { _rentedTimestamp = value; }
        }
        /// <summary>
        /// DownloadPrice and StreamingPrice are strings, so no numeric parsing happens here.
        /// </summary>
        private string _downloadPrice;

        public string DownloadPrice
        {
            get { return _downloadPrice; }
            set { _downloadPrice = value; }
        }
        private List<CategoryPropertyData> _singers;

        public List<CategoryPropertyData> Singers
        {
            get { return _singers; }
            set { _singers = value; }
        }
        /// <summary>
        /// Setting Liked raises a notification but leaves LikedTimestamp unchanged; the two are set
        /// independently.
        /// </summary>
        private bool _liked;

        public bool Liked
        {
            get { return _liked; }
            set 
            { 
                _liked = value;
                RaisePropertyChanged("Liked");
            }
        }
        private string _largeImage;

        public string LargeImage
        {
            get { return _largeImage; }
            set { _largeImage = value; }
        }
        private string _cropedImage;

        public string CropedImage
        {
            // The getter ignores _cropedImage and rebuilds the value from _largeImage on every
            // read.
            get
            {
                {
                    // A null or empty LargeImage gives string.Empty.
                    if (!string.IsNullOrEmpty(_largeImage))
                    {

                        // Splits at "top/http"; RemoveEmptyEntries drops an empty leading or
                        // trailing piece, so a string that starts or ends with the marker yields
                        // one part.
                        string[] devidedString = _largeImage.Split(new string[] { "top/http" }, StringSplitOptions.RemoveEmptyEntries);
                        // Exactly one occurrence of "top/http" is required; none or two or more
                        // give string.Empty.
                        if (devidedString != null && devidedString.Count() == 2)
                        {
                            // The part before "top/http" must contain "unsafe" exactly once, so it
                            // splits into a prefix and the old segment after it.
                            string[] finaldevidendString = devidedString[0].Split(new string[] { "unsafe" }, StringSplitOptions.RemoveEmptyEntries);
                            if (finaldevidendString != null && finaldevidendString.Count() == 2)
                            {
                                // Example: "A/unsafe/B/top/httpC" gives
                                // "A/unsafe/{{IMAGEDIMENSION}}/{{CROPLOCATION}}/httpC"; segment B
                                // is dropped and the two tokens are returned literally.
                                return finaldevidendString[0] + "unsafe/{{IMAGEDIMENSION}}/{{CROPLOCATION}}/http" + devidedString[1];
                            }
                            else
                            {
                                // Reached when "unsafe" is missing, repeated, or at either end of
                                // the prefix.
                                return string.Empty;
                            }
                        }
                        else
                        {
                            return string.Empty;
                        }
 

                    }
                    else
                   { return string.Empty; }
                }
            }
            set { _cropedImage = value; }
        }
        private CategoryPropertyData _mood;

        public CategoryPropertyData Mood
        {
            get { return _mood; }
            set { _mood = value; }
        }
        private object _lastUpdated;

        public object LastUpdated
        {
            get { return _lastUpdated; }
            set { _lastUpdated = value; }
        }
        private string _lyrics;

        public string Lyrics
        {
            get { return _lyrics; }
            set { _lyrics = value; }
        }
        private string _label;

        public string Label
        {
            get { return _label; }
            set { _label = value; }
        }
        private bool _deleted;

        public bool Deleted
        {
            get { return _deleted; }
            set { _deleted = value; }
        }
        private string _publishedYear;

        public string PublishedYear
        {
            get { return _publishedYear; }
            set { _publishedYear = value; }
        }
        private long _downloadedTimestamp;

        public long DownloadedTimestamp
        {
            get { return _downloadedTimestamp; }
            set { _downloadedTimestamp = value; }
        }
        /// <summary>
        /// Duration is an int, and no unit is fixed or converted here.
        /// </summary>
        private int _duration;

        public int Duration
        {
            get { return _duration; }
            set { _duration = value; }
        }
        private string _createuserid;

        public string Createuserid
        {
            get { return _createuserid; }
            set { _createuserid = value; }
        }
        /// <summary>
        /// ItemTypes, Formats and AvailableHLSBitRates are lists of plain strings; bit rates are
        /// not stored as numbers, and all three start null.
        /// </summary>
        private List<string> _itemTypes;

        public List<string> ItemTypes
        {
            get { return _itemTypes; }
            set { _itemTypes = value; }
        }
        private long _releaseDate;

        public long ReleaseDate
        {
            get { return _releaseDate; }
            set { _releaseDate = value; }
        }
        private List<CategoryPropertyData> _composer;

        public List<CategoryPropertyData> Composer
        {
            get { return _composer; }
            set { _composer = value; }
        }
        private CategoryPropertyData _director;

        public CategoryPropertyData Director
        {
            get { return _director; }
            set { _director = value; }
        }
        private List<CategoryPropertyData> _lyricists;

        public List<CategoryPropertyData> Lyricists
        {
            get { return _lyricists; }
            set { _lyricists = value; }
        }
        private List<CategoryPropertyData> _actors;

        public List<CategoryPropertyData> Actors
        {
            get { return _actors; }
            set { _actors = value; }
        }
        private CategoryPropertyData _artist;

        public CategoryPropertyData Artist
        {
            get { return _artist; }
            set { _artist = value; }
        }
        private string _album;

        public string Album
        {
            get { return _album; }
            set { _album = value; }
        }
        private List<string> _formats;

        public List<string> Formats
        {
            get { return _formats; }
            set { _formats = value; }
        }
        /// <summary>
        /// OstreamingUrl, DownloadUrl and FinalStremUrl are three separate strings; nothing in this
        /// class derives one from another.
        /// </summary>
        private string _ostreamingUrl;

        public string OstreamingUrl
        {
            get { return _ostreamingUrl; }
            set { _ostreamingUrl = value; }
        }
        private string _keywords;

        public string Keywords
        {
            get { return _keywords; }
            set { _keywords = value; }
        }
        private bool _radioEnabled;

        public bool RadioEnabled
        {
            get { return _radioEnabled; }
            set { _radioEnabled = value; }
        }
        private string _oStreamingQuality;

        public string OStreamingQuality
        {
            get { return _oStreamingQuality; }
            set { _oStreamingQuality = value; }
        }
        private string _streamingPrice;

        public string StreamingPrice
        {
            get { return _streamingPrice; }
            set { _streamingPrice = value; }
        }
        /// <summary>
        /// Holds HelloTuneData entries; it starts null, not as an empty list.
        /// </summary>
        private List<HelloTuneData> _hellotunes;

        public List<HelloTuneData> Hellotunes
        {
            get { return _hellotunes; }
            set { _hellotunes = value; }
        }
        private string _originalImage;

        public string OriginalImage
        {
            get { return _originalImage; }
            set { _originalImage = value; }
        }
        private string _rentUrl;

        public string RentUrl
        {
            get { return _rentUrl; }
            set { _rentUrl = value; }
        }
        private string _subtitleType;

        public string SubtitleType
        {
            get { return _subtitleType; }
            set { _subtitleType = value; }
        }
        private string _subtitleId;

        public string SubtitleId
        {
            get { return _subtitleId; }
            set { _subtitleId = value; }
        }
        private CategoryPropertyData _albumRef;

        public CategoryPropertyData AlbumRef
        {
            get { return _albumRef; }
            set { _albumRef = value; }
        }
        private string _subtitle;

        public string Subtitle
        {
            get { return _subtitle; }
            set { _subtitle = value; }
        }
        private List<string> _availableHLSBitRates;

        public List<string> AvailableHLSBitRates
        {
            get { return _availableHLSBitRates; }
            set { _availableHLSBitRates = value; }
        }
        private int _followers;

        public int Followers
        {
            get { return _followers; }
            set { _followers = value; }
        }
        private int _offset;

        public int Offset
        {
            get { return _offset; }
            set { _offset = value; }
        }
        private string _subtype;

        public string Subtype
        {
            get { return _subtype; }
            set { _subtype = value; }
        }
        /// <summary>
        /// The list has the same type as its owner, so entries can nest to any depth; it starts
        /// null.
        /// </summary>
        private List<ItemData> _items;

        public List<ItemData> Items
        {
            get { return _items; }
            set { _items = value; }
        }
        /// <summary>
        /// Holds whatever string is assigned through FullJson; nothing in this class produces or
        /// parses it.
        /// </summary>
        string _fullJson;



        public string FinalStremUrl { get; set; }


        /// <summary>
        /// A double, while ModSearchListItem.ImgHeight is an int.
        /// </summary>
        public double ImageHeight { get; set; }

        public string FullJson
        {
            get { return _fullJson; }
            set { _fullJson = value; }
        }
    }
}

/*
 * Holds one content item's data as get/set properties over private fields, and links to a single
 * ItemData through Item. Apart from CropedImage, each property stores and returns its field
 * unchanged, with no checks, copies or defaults: lists and objects read null and numbers read 0
 * until assigned. CropedImage recomputes a templated image address from the LargeImage field on
 * every read. It relies on LINQ's Count() over split arrays, hence the System.Linq import.
 * FinalStremUrl and ImageHeight are auto-properties that nothing here sets or reads.
 */
using System.Linq;

namespace JalleVik.Api.DataClass
{
    using System.Collections.Generic;

    /// <summary>
    /// Has the same members and the same CropedImage logic as MyJourney, which keeps a list of
    /// these in its Items; here Item holds one ItemData instead. The members are declared
    /// separately in each class, so an edit made to one must be copied to the other by hand.
    /// </summary>
    public class SingleItemData : ModelBase
    {
        private string _lang;

        /// <summary>
        /// Index, Total and Offset are plain ints with no range checks. An Index beyond Total is
        /// stored as given, and 0 is also what an unset one reads.
        /// </summary>
        private int _index;

        private int _total;

        /// <summary>
        /// Genre, Mood, Director, Artist and AlbumRef each reference one CategoryPropertyData that
        /// stays null until assigned. Reading Mood.Title on an item without a mood throws a
        /// NullReferenceException.
        /// </summary>
        private CategoryPropertyData _genre;

        private LocalizedTitle _localizedTitles;

        /// <summary>
        /// LikedTimestamp, Timestamp, Cdate, RentedTimestamp, DownloadedTimestamp and ReleaseDate
        /// are raw longs, kept with no unit conversion. An unset value reads 0, the same as a
        /// stored 0.
        /// </summary>
        private long _likedTimestamp;

        private long _timestamp;

        /// <summary>
        /// Count is stored independently and is not computed from any list here.
        /// </summary>
        private int _count;

        private string _contentLang;

        private bool _exclusive;

        private string _purchaseUrl;

        private string _downloadUrl;

        /// <summary>
        /// Downloaded and Rented are ints rather than flags, so any integer is accepted. Treating
        /// them as yes or no means deciding how values other than 0 and 1 are read.
        /// </summary>
        private int _downloaded;

        private string _type;

        private string _publisher;

        private string _id;

        private string _cpId;

        /// <summary>
        /// A double, 0.0 until assigned.
        /// </summary>
        private double _rank;

        private string _title;

        private string _mediumImage;

        private string _thumbnailUrl;

        private string _shortUrl;

        private int _rented;

        private string _smallImage;

        /// <summary>
        /// Typed object, as is LastUpdated, so any value is kept without conversion and a reader
        /// must inspect its runtime type. Createuserid is a string.
        /// </summary>
        private object _modifieduserid;

        private long _cdate;

        private long _rentedTimestamp;

        /// <summary>
        /// DownloadPrice and StreamingPrice are strings; no parsing, rounding or currency logic
        /// runs on them here.
        /// </summary>
        private string _downloadPrice;

        /// <summary>
        /// Singers, Composer, Lyricists and Actors are CategoryPropertyData lists. Every list field
        /// in this class starts null rather than empty, so enumerating one that was never set
        /// throws.
        /// </summary>
        private List<CategoryPropertyData> _singers;

        private bool _liked;

        /// <summary>
        /// The input for CropedImage, whose getter reads this field on every call instead of going
        /// through LargeImage.
        /// </summary>
        private string _largeImage;

        private string _cropedImage;

        private CategoryPropertyData _mood;

        private object _lastUpdated;

        private string _lyrics;

        private string _label;

        private bool _deleted;

        private string _publishedYear;

        private long _downloadedTimestamp;

        private int _duration;

        private string _createuserid;

        /// <summary>
        /// ItemTypes, Formats and AvailableHLSBitRates are string lists held by reference. The
        /// getter returns the very list the setter received, so changes through either path are
        /// visible through both.
        /// </summary>
        private List<string> _itemTypes;

        private long _releaseDate;

        private List<CategoryPropertyData> _composer;

        private CategoryPropertyData _director;

        private List<CategoryPropertyData> _lyricists;

        private List<CategoryPropertyData> _actors;

        private CategoryPropertyData _artist;

        private string _album;

        private List<string> _formats;

        private string _ostreamingUrl;

        private string _keywords;

        private bool _radioEnabled;

        private string _oStreamingQuality;

        private string _streamingPrice;

        /// <summary>
        /// A HelloTuneData list, null until set.
        /// </summary>
        private List<HelloTuneData> _hellotunes;

        private string _originalImage;

        private string _rentUrl;

        private string _subtitleType;

        private string _subtitleId;

        private CategoryPropertyData _albumRef;

        private string _subtitle;

        private List<string> _availableHLSBitRates;

        private int _followers;
        /// <summary>
        /// Offset is another bare int; nothing compares it to Total or to any list length.
        /// </summary>
        private int _offset;
        private string _subtype;

        /// <summary>
        /// One nested ItemData, null until assigned; nothing in this class creates it or reads
        /// through it.
        /// </summary>
        private ItemData _item;

        public string Lang
        {
            get
            {
                return this._lang;
            }

            set
            {
                this._lang = value;
            }
        }

        public int Index
        {
            get
            {
                return this._index;
            }

            set
            {
                this._index = value;
            }
        }

        public int Total
        {
            get
            {
                return this._total;
            }

            set
            {
                this._total = value;
            }
        }

        public CategoryPropertyData Genre
        {
            get
            {
                return this._genre;
            }

            set
            {
                this._genre = value;
            }
        }

        public LocalizedTitle LocalizedTitles
        {
            get
            {
                return this._localizedTitles;
            }

            set
            {
                this._localizedTitles = value;
            }
        }

        public long LikedTimestamp
        {
            get
            {
                return this._likedTimestamp;
            }

            set
            {
                this._likedTimestamp = value;
            }
        }

        public long Timestamp
        {
            get
            {
                return this._timestamp;
            }

            set
            {
                this._timestamp = value;
            }
        }

        public int Count
        {
            get
            {
                return this._count;
            }

            set
            {
                this._count = value;
            }
        }

        public string ContentLang
        {
            get
            {
                return this._contentLang;
            }

            set
            {
                this._contentLang = value;
            }
        }

        public bool Exclusive
        {
            get
            {
                return this._exclusive;
            }

            set
            {
                this._exclusive = value;
            }
        }

        public string PurchaseUrl
        {
            get
            {
                return this._purchaseUrl;
            }

            set
            {
                this._purchaseUrl = value;
            }
        }

        public string DownloadUrl
        {
            get
            {
                return this._downloadUrl;
            }

            set
            {
                this._downloadUrl = value;
            }
        }

        public int Downloaded
        {
            get
            {
                return this._downloaded;
            }

            set
            {
                this._downloaded = value;
            }
        }

        public string Type
        {
            get
            {
                return this._type;
            }

            set
            {
                this._type = value;
            }
        }

        public string Publisher
        {
            get
            {
                return this._publisher;
            }

            set
            {
                this._publisher = value;
            }
        }

        public string Id
        {
            get
            {
                return this._id;
            }

            set
            {
                this._id = value;
            }
        }

        public string CpId
        {
            get
            {
                return this._cpId;
            }

            set
            {
                this._cpId = value;
            }
        }

        public double Rank
        {
            get
            {
                return this._rank;
            }

            set
            {
                this._rank = value;
            }
        }

        public string Title
        {
            get
            {
                return this._title;
            }

            set
            {
                this._title = value;
            }
        }

        public string MediumImage
        {
            get
            {
                return this._mediumImage;
            }

            set
            {
                this._mediumImage = value;
            }
        }

        public string ThumbnailUrl
        {
            get
            {
                return this._thumbnailUrl;
            }

            set
            {
                this._thumbnailUrl = value;
            }
        }

        public string ShortUrl
        {
            get
            {
                return this._shortUrl;
            }

            set
            {
                this._shortUrl = value;
            }
        }

        public int Rented
        {
            get
            {
                return this._rented;
            }

            set
            {
                this._rented = value;
            }
        }

        public string SmallImage
        {
            get
            {
                return this._smallImage;
            }

            set
            {
                this._smallImage = value;
            }
        }

        public object Modifieduserid
        {
            get
            {
                return this._modifieduserid;
            }

            set
            {
                this._modifieduserid = value;
            }
        }

        public long Cdate
        {
            get
            {
                return this._cdate;
            }

            set
            {
                this._cdate = value;
            }
        }

        public long RentedTimestamp
        {
            get
            {
                return this._rentedTimestamp;
            }

            set
            {
                this._rentedTimestamp = value;
            }
        }

        public string DownloadPrice
        {
            get
            {
                return this._downloadPrice;
            }

            set
            {
                this._downloadPrice = value;
            }
        }

        /// <summary>
        /// Hands back the stored list, not a copy, so adding to the result changes this item.
        /// </summary>
        public List<CategoryPropertyData> Singers
        {
            get
            {
                return this._singers;
            }

            set
            {
                this._singers = value;
            }
        }

        public bool Liked
        {
            get
            {
                return this._liked;
            }

            set
            {
                this._liked = value;
            }
        }

        /// <summary>
        /// Assigning here also changes CropedImage's next result, because that getter recomputes
        /// from the same field on each read.
        /// </summary>
        public string LargeImage
        {
            get
            {
                return this._largeImage;
            }

            set
            {
                this._largeImage = value;
            }
        }

        /// <summary>
        /// Builds a templated image address from LargeImage each time it is read. Nothing is
        /// cached, so every read repeats both splits.
        /// </summary>
        public string CropedImage
        {
            get
            {
                // Null or empty input gives string.Empty, as does every failed match below, so the
                // result is never null.
                if (!string.IsNullOrEmpty(this._largeImage))
                {
                    // The split consumes the top/http marker, and RemoveEmptyEntries discards an
                    // empty leading piece. A LargeImage that begins with the marker therefore
                    // produces one piece and ends up empty.
                    var setStartPoint = this._largeImage.Split(new string[] { "top/http" }, System.StringSplitOptions.RemoveEmptyEntries);
                    // Requires exactly two pieces; two occurrences of the marker produce three
                    // pieces and lead to the empty result.
                    if (setStartPoint != null && setStartPoint.Count() == 2)
                    {
                        // The text before the marker must hold unsafe exactly once, with text on
                        // both sides. The segment between unsafe and the marker is thrown away.
                        var finalStartUrl = setStartPoint[0].Split(new string[] { "unsafe" }, System.StringSplitOptions.RemoveEmptyEntries);
                        if (finalStartUrl != null && finalStartUrl.Count() == 2)
                        {
                            // Restores the consumed unsafe and http text around two literal
                            // {{...}} tokens, which this getter leaves unfilled. Example:
                            // Xunsafe/300x300/top/httpY splits into Xunsafe/300x300/ and Y, then
                            // into X and /300x300/, giving
                            // Xunsafe/{{IMAGEDIMENSION}}/{{CROPLOCATION}}/httpY.
                            string finalUrl = finalStartUrl[0] + @"unsafe/{{IMAGEDIMENSION}}/{{CROPLOCATION}}/http" + setStartPoint[1];
                            return finalUrl;
                        }
                        // Taken when unsafe is absent from, or repeated in, the text before the
                        // marker.
                        return string.Empty;
                    }
                    // Taken when top/http is absent, repeated, or at the very start of LargeImage.
                    return string.Empty;
                }
                else
                {
                    return string.Empty;
                }
            }

            set
            {
                this._cropedImage = value;
            }
        }

        public CategoryPropertyData Mood
        {
            get
            {
                return this._mood;
            }

            set
            {
                this._mood = value;
            }
        }

        /// <summary>
        /// Typed object, so whatever instance is assigned, whether a number, a string or another
        /// type, is the one returned.
        /// </summary>
        public object LastUpdated
        {
            get
            {
                return this._lastUpdated;
            }

            set
            {
                this._lastUpdated = value;
            }
        }

        public string Lyrics
        {
            get
            {
                return this._lyrics;
            }

            set
            {
                this._lyrics = value;
            }
        }

        public string Label
        {
            get
            {
                return this._label;
            }

            set
            {
                this._label = value;
            }
        }

        public bool Deleted
        {
            get
            {
                return this._deleted;
            }

            set
            {
                this._deleted = value;
            }
        }

        public string PublishedYear
        {
            get
            {
                return this._publishedYear;
            }

            set
            {
                this._publishedYear = value;
            }
        }

        public long DownloadedTimestamp
        {
            get
            {
                return this._downloadedTimestamp;
            }

            set
            {
                this._downloadedTimestamp = value;
            }
        }

        public int Duration
        {
            get
            {
                return this._duration;
            }

            set
            {
                this._duration = value;
            }
        }

        public string Createuserid
        {
            get
            {
                return this._createuserid;
            }

            set
            {
                this._createuserid = value;
            }
        }

        public List<string> ItemTypes
        {
            get
            {
                return this._itemTypes;
            }

            set
            {
                this._itemTypes = value;
            }
        }

        public long ReleaseDate
        {
            get
            {
                return this._releaseDate;
            }

            set
            {
                this._releaseDate = value;
            }
        }

        public List<CategoryPropertyData> Composer
        {
            get
            {
                return this._composer;
            }

            set
            {
                this._composer = value;
            }
        }

        public CategoryPropertyData Director
        {
            get
            {
                return this._director;
            }

            set
            {
                this._director = value;
            }
        }

        public List<CategoryPropertyData> Lyricists
        {
            get
            {
                return this._lyricists;
            }

            set
            {
                this._lyricists = value;
            }
        }

        public List<CategoryPropertyData> Actors
        {
            get
            {
                return this._actors;
            }

            set
            {
                this._actors = value;
            }
        }

        public CategoryPropertyData Artist
        {
            get
            {
                return this._artist;
            }

            set
            {
                this._artist = value;
            }
        }

        public string Album
        {
            get
            {
                return this._album;
            }

            set
            {
                this._album = value;
            }
        }

        public List<string> Formats
        {
            get
            {
                return this._formats;
            }

            set
            {
                this._formats = value;
            }
        }

        public string OstreamingUrl
        {
            get
            {
                return this._ostreamingUrl;
            }

            set
            {
                this._ostreamingUrl = value;
            }
        }

        public string Keywords
        {
            get
            {
                return this._keywords;
            }

            set
            {
                this._keywords = value;
            }
        }

        public bool RadioEnabled
        {
            get
            {
                return this._radioEnabled;
            }

            set
            {
                this._radioEnabled = value;
            }
        }

        public string OStreamingQuality
        {
            get
            {
                return this._oStreamingQuality;
            }

            set
            {
                this._oStreamingQuality = value;
            }
        }

        public string StreamingPrice
        {
            get
            {
                return this._streamingPrice;
            }

            set
            {
                this._streamingPrice = value;
            }
        }

        public List<HelloTuneData> Hellotunes
        {
            get
            {
                return this._hellotunes;
            }

            set
            {
                this._hellotunes = value;
            }
        }

        public string OriginalImage
        {
            get
            {
                return this._originalImage;
            }

            set
            {
                this._originalImage = value;
            }
        }

        public string RentUrl
        {
            get
            {
                return this._rentUrl;
            }

            set
            {
                this._rentUrl = value;
            }
        }

        public string SubtitleType
        {
            get
            {
                return this._subtitleType;
            }

            set
            {
                this._subtitleType = value;
            }
        }

        public string SubtitleId
        {
            get
            {
                return this._subtitleId;
            }

            set
            {
                this._subtitleId = value;
            }
        }

        public CategoryPropertyData AlbumRef
        {
            get
            {
                return this._albumRef;
            }

            set
            {
                this._albumRef = value;
            }
        }

        public string Subtitle
        {
            get
            {
                return this._subtitle;
            }

            set
            {
                this._subtitle = value;
            }
        }

        public List<string> AvailableHLSBitRates
        {
            get
            {
                return this._availableHLSBitRates;
            }

            set
            {
                this._availableHLSBitRates = value;
            }
        }

        public int Followers
        {
            get
            {
                return this._followers;
            }

            set
            {
                this._followers = value;
            }
        }

        public int Offset
        {
            get
            {
                return this._offset;
            }

            set
            {
                this._offset = value;
            }
        }

        public string Subtype
        {
            get
            {
                return this._subtype;
            }

            set
            {
                this._subtype = value;
            }
        }

        /// <summary>
        /// Returns the stored reference as is; reading a member of Item needs a null check first.
        /// </summary>
        public ItemData Item
        {
            get
            {
                return this._item;
            }

            set
            {
                this._item = value;
            }
        }
        /// <summary>
        /// Auto-property with no logic; nothing in this class fills it, so it is null until set
        /// from outside.
        /// </summary>
        public string FinalStremUrl { get; set; }
        /// <summary>
        /// Reads 0.0 by default and is not computed from any image field.
        /// </summary>
        public double ImageHeight { get; set; }
    }
}

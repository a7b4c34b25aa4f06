/*
 * Holds one content entry's data as get/set pairs over private fields, plus a nested list of
 * SingleItemData entries under Items. Every property except CropedImage just stores and returns
 * its field, so nothing is validated, copied or defaulted: references and lists read null until
 * assigned, numbers read 0 and flags read false. CropedImage is the one derived value; its getter
 * rebuilds a templated image address from the LargeImage field on every read. That getter calls
 * LINQ's Count() on the split arrays, which is why System.Linq is imported. FinalStremUrl and
 * ImageHeight are auto-properties that nothing in this class sets or reads.
 */
using System.Linq;

namespace JalleVik.Api.DataClass
{
    using System.Collections.Generic;

    /// <summary>
    /// Member for member this matches SingleItemData, including an identical CropedImage getter.
    /// The one difference is Items: here it is a list of SingleItemData, where SingleItemData holds
    /// a single ItemData instead. The members are declared separately in each class, so an edit to
    /// one must be repeated by hand in the other to keep them in step.
    /// </summary>
    public class MyJourney : ModelBase
    {
        private string _lang;

        /// <summary>
        /// Index, Total and Offset (declared below) are bare ints. Nothing here checks them against
        /// each other or against the length of Items, so an Index past Total is stored without
        /// complaint.
        /// </summary>
        private int _index;

        private int _total;

        /// <summary>
        /// Genre, Mood, Director, Artist and AlbumRef each hold one CategoryPropertyData and read
        /// null until assigned. Code such as Genre.Title therefore throws a NullReferenceException
        /// on an entry that has no genre.
        /// </summary>
        private CategoryPropertyData _genre;

        private LocalizedTitle _localizedTitles;

        /// <summary>
        /// Timestamp, LikedTimestamp, Cdate, RentedTimestamp, DownloadedTimestamp and ReleaseDate
        /// are raw longs with no unit conversion here. An unset one reads 0, which cannot be told
        /// apart from a stored 0.
        /// </summary>
        private long _timestamp;

        private long _likedTimestamp;

        /// <summary>
        /// Count is stored on its own and is not derived from Items, so the two can disagree.
        /// </summary>
        private int _count;

        private string _contentLang;

        private bool _exclusive;

        private string _purchaseUrl;

        private string _downloadUrl;

        /// <summary>
        /// Downloaded and Rented are ints, not bools, so any integer is kept. Code that reads them
        /// as yes or no has to choose how values other than 0 and 1 count.
        /// </summary>
        private int _downloaded;

        private string _type;

        private string _publisher;

        private string _id;

        private string _cpId;

        /// <summary>
        /// A double that reads 0.0 when never set.
        /// </summary>
        private double _rank;

        private string _title;

        private string _mediumImage;

        private string _thumbnailUrl;

        private string _shortUrl;

        private int _rented;

        private string _smallImage;

        /// <summary>
        /// Typed object, like LastUpdated, so any value is stored without conversion and readers
        /// must check its runtime type. Createuserid, by contrast, is a plain string.
        /// </summary>
        private object _modifieduserid;

        private long _cdate;

        private long _rentedTimestamp;

        /// <summary>
        /// DownloadPrice and StreamingPrice are strings, so no number parsing, rounding or currency
        /// handling happens in this class.
        /// </summary>
        private string _downloadPrice;

        /// <summary>
        /// Singers, Composer, Lyricists and Actors hold lists of CategoryPropertyData. Like every
        /// list field here they start null, not empty, so a foreach over one that was never set
        /// throws.
        /// </summary>
        private List<CategoryPropertyData> _singers;

        private bool _liked;

        /// <summary>
        /// Source for CropedImage, whose getter reads this field directly on every call rather than
        /// going through the LargeImage property.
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
        /// ItemTypes, Formats and AvailableHLSBitRates are string lists kept by reference. The
        /// setter stores the caller's list and the getter hands back that same list, so edits made
        /// on either side show on both.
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
        /// Null until set, like the other lists; each entry is a HelloTuneData.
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
        private int _offset;
        private string _subtype;

        /// <summary>
        /// Holds entries shaped like this class, each carrying one ItemData. The list is neither
        /// created nor filled here, so it reads null until a caller assigns it.
        /// </summary>
        private List<SingleItemData> _items;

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
        /// Returns the stored list itself, not a copy, so calling Singers.Add on the result changes
        /// this object.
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
        /// Setting this also changes what CropedImage returns, since that getter recomputes from
        /// the same field on every read.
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
        /// Derives a templated image address from LargeImage on each read. The result is never
        /// cached, so repeated reads split the string again.
        /// </summary>
        public string CropedImage
        {
            get
            {
                // Null or empty input returns string.Empty, and so does every failed match below,
                // so callers get empty rather than null whenever no template can be built.
                if (!string.IsNullOrEmpty(this._largeImage))
                {
                    // Splitting consumes the top/http marker, and RemoveEmptyEntries drops an
                    // empty leading piece. A LargeImage that starts with the marker therefore
                    // yields only one piece and falls through to the empty result.
                    var setStartPoint = this._largeImage.Split(new string[] { "top/http" }, System.StringSplitOptions.RemoveEmptyEntries);
                    // Exactly two pieces are needed; a marker that occurs twice gives three pieces
                    // and the getter returns empty.
                    if (setStartPoint != null && setStartPoint.Count() == 2)
                    {
                        // The text before the marker must contain unsafe exactly once, with text
                        // on both sides. Whatever lies between unsafe and the marker is dropped.
                        var finalStartUrl = setStartPoint[0].Split(new string[] { "unsafe" }, System.StringSplitOptions.RemoveEmptyEntries);
                        if (finalStartUrl != null && finalStartUrl.Count() == 2)
                        {
                            // Puts back the consumed unsafe and http text around two literal
                            // {{...}} tokens, which are not filled in here. Example:
                            // Xunsafe/300x300/top/httpY splits into Xunsafe/300x300/ and Y, then
                            // into X and /300x300/, giving
                            // Xunsafe/{{IMAGEDIMENSION}}/{{CROPLOCATION}}/httpY.
                            string finalUrl = finalStartUrl[0] + @"unsafe/{{IMAGEDIMENSION}}/{{CROPLOCATION}}/http" + setStartPoint[1];
                            return finalUrl;
                        }
                        // Reached when the text before the marker does not split into exactly two
                        // pieces around unsafe, for example when unsafe is missing or appears
                        // twice.
                        return string.Empty;
                    }
                    // Reached when top/http is missing, repeated, or at the very start of
                    // LargeImage.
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
        /// Stored as object, so a caller may assign a number, a string or anything else and gets
        /// that same instance back.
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
        /// Returns the stored list itself, so code that adds to the result changes this object's
        /// Items.
        /// </summary>
        public List<SingleItemData> Items
        {
            get
            {
                return this._items;
            }

            set
            {
                this._items = value;
            }
        }

        /// <summary>
        /// Plain auto-property; nothing in this class computes or reads it, so it stays null until
        /// some caller sets it.
        /// </summary>
        public string FinalStremUrl { get; set; }

        /// <summary>
        /// Reads 0.0 by default and is not derived from any of the image fields above.
        /// </summary>
        public double ImageHeight { get; set; }
    }
}

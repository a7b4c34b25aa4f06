/*
 * Groups search results in three levels: ModSearch holds ModSearchList sections, and each section
 * holds ModSearchListItem entries along with its own display fields. Both lists start empty rather
 * than null, so callers can add to them directly. Only replacing SearchData as a whole passes
 * "SearchData" to RaisePropertyChanged; adding to a list or changing any field of a section or
 * item announces nothing. The two nested classes do not derive from ModelBase.
 */
using System;
using System.Collections.Generic;


namespace JalleVik.Api.DataClass
{
    public class ModSearch : ModelBase
    {
        private List<ModSearchList> _searchData = new List<ModSearchList>();
        public List<ModSearchList> SearchData
        {
            get { return _searchData; }
            // Assigning a new list notifies, but Add or Remove on the existing list does not, so
            // observers see only whole-list replacements.
            set { _searchData = value; RaisePropertyChanged("SearchData"); }
        }
    }

    /// <summary>
    /// One result section: its ID, title, type and subtype, subtitle, a bottom-bar flag, and its
    /// entries.
    /// </summary>
    public class ModSearchList
    {
        private string _searchId;

        public string SearchId
        {
            get { return _searchId; }
            set { _searchId = value; }
        }

        private string _searchTitle;

        public string SearchTitle
        {
            get { return _searchTitle; }
            set { _searchTitle = value; }
        }

        /// <summary>
        /// A bool per section that defaults to false; no notification is raised when it changes.
        /// </summary>
        private bool _isBottomBarVisible;

        public bool IsBottomBarVisible
        {
            get { return _isBottomBarVisible; }
            set { _isBottomBarVisible = value; }
        }

        private string _searchSubtype;

        public string SearchSubtype
        {
            get { return _searchSubtype; }
            set { _searchSubtype = value; }
        }

        private string _searchSubtitle;

        public string SearchSubtitle
        {
            get { return _searchSubtitle; }
            set { _searchSubtitle = value; }
        }

        private string _searchType;

        public string SearchType
        {
            get { return _searchType; }
            set { _searchType = value; }
        }        

        /// <summary>
        /// Starts empty; the setter also accepts null, which leaves SearchItemData null for later
        /// readers.
        /// </summary>
        private List<ModSearchListItem> _searchItemData = new List<ModSearchListItem>();
        public List<ModSearchListItem> SearchItemData
        {
            get { return _searchItemData; }
            set { _searchItemData = value; }
        }
    }

    public class ModSearchListItem
    {
        /// <summary>
        /// Defaults to false and raises no notification, so a UI bound to it will not refresh on
        /// change.
        /// </summary>
        private bool _isholding;

        public bool IsHolding
        {
            get { return _isholding; }
            set { _isholding = value; }
        }
        
        string _id;

        public string Id
        {
            get { return _id; }
            set { _id = value; }
        }

        string _title;

        public string Title
        {
            get { return _title; }
            set { _title = value; }
        }

        string _thumbnailUrl;

        public string ThumbnailUrl
        {
            get { return _thumbnailUrl; }
            set { _thumbnailUrl = value; }
        }

        string _type;

        public string Type
        {
            get { return _type; }
            set { _type = value; }
        }

        string _subtitle;

        public string Subtitle
        {
            get { return _subtitle; }
            set { _subtitle = value; }
        }
        string _imgPath;

        public string ImgPath
        {
            get { return _imgPath; }
            set { _imgPath = value; }
        }
        /// <summary>
        /// An int, unlike the double ImageHeight on ItemData.
        /// </summary>
        int _imgHeight;

        public int ImgHeight
        {
            get { return _imgHeight; }
            set { _imgHeight = value; }
        }
    }
}

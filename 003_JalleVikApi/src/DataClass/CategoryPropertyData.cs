/*
 * Holds an Id, Title and Type string triple. MyJourney and SingleItemData use it for their Genre,
 * Mood, Director, Artist, AlbumRef and people lists. Each value passes through unchanged and reads
 * null until set, so a reader of Title must be ready for null.
 */
namespace JalleVik.Api.DataClass
{
    public class CategoryPropertyData : ModelBase
    {
        private string _id;

        private string _title;

        private string _type;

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
    }
}

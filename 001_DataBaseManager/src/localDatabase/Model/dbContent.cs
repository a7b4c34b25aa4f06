using SQLite;

namespace JalleVik.localDatabase.Model
{
    /// <summary>
    /// A song, stored as the JSON of its ItemData.
    /// </summary>
    class dbSongs
    {
        [PrimaryKey]
        public string Id { get; set; }

        public string Json { get; set; }
    }

    /// <summary>
    /// A collection's own data (total, last update, titles), without its items.
    /// </summary>
    class dbCollections
    {
        [PrimaryKey]
        public string Id { get; set; }

        public string Json { get; set; }
    }

    /// <summary>
    /// An item of a collection at its position (offset) in the collection.
    /// </summary>
    class dbCollectionItems
    {
        [Indexed(Name = "CollectionPosition", Order = 1, Unique = true)]
        public string CollectionId { get; set; }

        [Indexed(Name = "CollectionPosition", Order = 2, Unique = true)]
        public int Position { get; set; }

        public string ItemId { get; set; }

        public string Json { get; set; }
    }
}

namespace DataBaseManager.Model
{
    /// <summary>
    /// One tile of a featured section on the dashboard.
    /// </summary>
    public class FeaturedItem
    {
        public int Index { get; set; }
        public string Id { get; set; }
        public string Image { get; set; }
        public string Title { get; set; }
        public string Type { get; set; }
        public string SubType { get; set; }
        public string Album { get; set; }
        public int Total { get; set; }
        public double ImageHeight { get; set; }
    }
}

/*
 * Data holder for one featured section: identifying and type strings, image references, item type
 * names, and its items, plus two Windows XAML layout values for the hero image.
 */
using System;
using System.Collections.Generic;
using Windows.UI.Xaml;

namespace DataBaseManager.Model
{
    public class FeaturedSection
    {
        public string Id { get; set; }
        public string Title { get; set; }
        public string Type { get; set; }
        public string SubType { get; set; }
        public string Image { get; set; }
        public string HeroImage { get; set; }
        public List<string> ItemTypes { get; set; }

        public Visibility ShowHeroImage { get; set; }
        /// <summary>
        /// Nullable, so a section can leave the hero margin unset.
        /// </summary>
        public Thickness? HeroMargin { get; set; }

        public List<FeaturedItem> Items { get; set; }
    }
}

/*
 * Plain data holder pairing a last-modified string with a list of featured sections.
 */
using System.Collections.Generic;

namespace DataBaseManager.Model
{
    public class Featured
    {
        public string LastModified { get; set; }
        public List<FeaturedSection> Sections { get; set; }
    }
}

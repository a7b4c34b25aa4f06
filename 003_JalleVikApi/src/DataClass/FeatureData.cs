/*
 * Holds one page of a paged item list: Items together with Total, Count, Offset and a language
 * tag. Nothing checks that Count matches Items.Count or that Offset plus Count stays within Total,
 * and Items stays null until it is assigned.
 */
using System.Collections.Generic;

namespace JalleVik.Api.DataClass
{
    public class FeatureData : ModelBase
    {
        private int _total;

        public int Total
        {
            get { return _total; }
            set { _total = value; }
        }
        private int _count;

        public int Count
        {
            get { return _count; }
            set { _count = value; }
        }
        private List<ItemData> _items;

        public List<ItemData> Items
        {
            get { return _items; }
            set { _items = value; }
        }
        private int _offset;

        public int Offset
        {
            get { return _offset; }
            set { _offset = value; }
        }
        private string _lang;

        public string Lang
        {
            get { return _lang; }
            set { _lang = value; }
        }


    }
}

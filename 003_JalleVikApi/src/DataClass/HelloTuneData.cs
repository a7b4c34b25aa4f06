/*
 * Holds one hello-tune offer: title, price, purchase and preview URLs, an operator value and
 * Vcode. Every property is a plain field wrapper with no change notification.
 */
namespace JalleVik.Api.DataClass
{
    public class HelloTuneData : ModelBase
    {
        private string _title;

        public string Title
        {
            get { return _title; }
            set { _title = value; }
        }
        private string _price;

        /// <summary>
        /// Price is kept as a string, so no numeric parsing or currency handling happens here.
        /// </summary>
        public string Price
        {
            get { return _price; }
            set { _price = value; }
        }
        private string _purchaseUrl;

        public string PurchaseUrl
        {
            get { return _purchaseUrl; }
            set { _purchaseUrl = value; }
        }
        /// <summary>
        /// Typed as object, so any value assigned is kept as is, and readers must cast it
        /// themselves.
        /// </summary>
        private object _operator;

        public object Operator
        {
            get { return _operator; }
            set { _operator = value; }
        }
        private string _previewUrl;

        public string PreviewUrl
        {
            get { return _previewUrl; }
            set { _previewUrl = value; }
        }
        private string _vcode;

        public string Vcode
        {
            get { return _vcode; }
            set { _vcode = value; }
        }

    }
}

/*
 * Plain data holder for a plan-change prompt: two flags, five display strings and a URL. Each is a
 * get/set property over its own private field, with no validation and no change notification, and
 * unlike most classes here it does not derive from ModelBase.
 */
namespace JalleVik.Api.DataClass
{
    public class ChangePlan
    {
        private bool _openPopUp;

        /// <summary>
        /// OpenPopUp and OpenWebView are independent booleans, and both default to false; nothing
        /// here stops both from being true at once.
        /// </summary>
        public bool OpenPopUp
        {
            get { return _openPopUp; }
            set { _openPopUp = value; }
        }
        private bool _openWebView;

        public bool OpenWebView
        {
            get { return _openWebView; }
            set { _openWebView = value; }
        }
        private string _cancelText;

        public string CancelText
        {
            get { return _cancelText; }
            set { _cancelText = value; }
        }
        private string _okText;

        public string OkText
        {
            get { return _okText; }
            set { _okText = value; }
        }
        private string _line1;

        public string Line1
        {
            get { return _line1; }
            set { _line1 = value; }
        }
        private string _buttonText;

        public string ButtonText
        {
            get { return _buttonText; }
            set { _buttonText = value; }
        }
        private string _line2;

        public string Line2
        {
            get { return _line2; }
            set { _line2 = value; }
        }
        private string _url;

        /// <summary>
        /// Stored exactly as given; it is neither parsed nor checked as a URL.
        /// </summary>
        public string Url
        {
            get { return _url; }
            set { _url = value; }
        }
    }
}

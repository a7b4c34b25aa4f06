/*
 * Holds a promo code response: a message, a title and a flag. Each is stored and returned as is,
 * with no checks.
 */
namespace JalleVik.Api.DataClass
{
    public class PromocodeData : ModelBase
    {
        private string _message;

        private string _title;

        /// <summary>
        /// Reads false until set, so a response that never sets the flag looks the same as an
        /// explicit false.
        /// </summary>
        private bool _gotoAccountScreen;

        public string Message
        {
            get
            {
                return this._message;
            }

            set
            {
                this._message = value;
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

        public bool GotoAccountScreen
        {
            get
            {
                return this._gotoAccountScreen;
            }

            set
            {
                this._gotoAccountScreen = value;
            }
        }
    }
}

/*
 * Describes one subscription pack as a flat set of display strings, numbers and flags, plus nested
 * ChangePlan, SubscriptionInfo and InfoData objects. Each property stores and returns its field
 * unchanged, and nothing computes, validates or cross-checks values, so references read null and
 * numbers 0 until assigned. Unlike SubscriptionDataPackList, which holds these under DataItems,
 * this class does not derive from ModelBase.
 */
namespace JalleVik.Api.DataClass
{
    using System.Collections.Generic;

    public class SubscriptionDataPack
    {
        /// <summary>
        /// Total and Current are independent ints. Nothing keeps Current within Total or ties
        /// either value to SongsLimit.
        /// </summary>
        private int _total;

        private bool _isPrimary;

        private string _validityTitle;

        /// <summary>
        /// A color kept as a string with no parsing. SubscriptionInfo has its own
        /// StatusMessageColor, StatusMessage and ValidTill, and nothing here keeps those in step
        /// with the ones on this class.
        /// </summary>
        private string _statusMessageColor;

        private string _status;

        /// <summary>
        /// SubscribeUnsubscribe and ChangePlan each hold one ChangePlan, while ActionList holds
        /// many. The three are separate references, and none is derived from another.
        /// </summary>
        private ChangePlan _subscribeUnsubscribe;

        private SubscriptionInfo _subscriptionInfo;

        private string _purchaseUrl;

        /// <summary>
        /// A string, not a date, so any expiry check or ordering needs the caller to parse it
        /// first.
        /// </summary>
        private string _validTill;

        private string _headerMessage;

        private string _url;

        private string _statusMessage;

        private string _message;

        /// <summary>
        /// Reads false until set, as do IsPrimary and OfferPackAvailed, so an unset flag looks the
        /// same as an explicit false.
        /// </summary>
        private bool _autoRenewalOn;

        private string _title;

        private int _songsLimit;

        /// <summary>
        /// An int, so it holds whole values only and carries no currency.
        /// </summary>
        private int _price;

        private int _current;

        private bool _offerPackAvailed;

        private string _line1;

        private string _line2;

        private string _buttonText;

        /// <summary>
        /// Notes, ActionList and DisplayText start null rather than empty, so enumerate them only
        /// after a null check.
        /// </summary>
        private List<string> _notes;

        private ChangePlan _changePlan;

        private List<ChangePlan> _actionList;

        private List<InfoData> _displayText;

        public int Total
        {
            get
            {
                return this._total;
            }

            set
            {
                this._total = value;
            }
        }

        public bool IsPrimary
        {
            get
            {
                return this._isPrimary;
            }

            set
            {
                this._isPrimary = value;
            }
        }

        public string ValidityTitle
        {
            get
            {
                return this._validityTitle;
            }

            set
            {
                this._validityTitle = value;
            }
        }

        public string StatusMessageColor
        {
            get
            {
                return this._statusMessageColor;
            }

            set
            {
                this._statusMessageColor = value;
            }
        }

        public string Status
        {
            get
            {
                return this._status;
            }

            set
            {
                this._status = value;
            }
        }

        public ChangePlan SubscribeUnsubscribe
        {
            get
            {
                return this._subscribeUnsubscribe;
            }

            set
            {
                this._subscribeUnsubscribe = value;
            }
        }

        public SubscriptionInfo SubscriptionInfo
        {
            get
            {
                return this._subscriptionInfo;
            }

            set
            {
                this._subscriptionInfo = value;
            }
        }

        public string PurchaseUrl
        {
            get
            {
                return this._purchaseUrl;
            }

            set
            {
                this._purchaseUrl = value;
            }
        }

        public string ValidTill
        {
            get
            {
                return this._validTill;
            }

            set
            {
                this._validTill = value;
            }
        }

        public string HeaderMessage
        {
            get
            {
                return this._headerMessage;
            }

            set
            {
                this._headerMessage = value;
            }
        }

        public string Url
        {
            get
            {
                return this._url;
            }

            set
            {
                this._url = value;
            }
        }

        public string StatusMessage
        {
            get
            {
                return this._statusMessage;
            }

            set
            {
                this._statusMessage = value;
            }
        }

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

        public bool AutoRenewalOn
        {
            get
            {
                return this._autoRenewalOn;
            }

            set
            {
                this._autoRenewalOn = value;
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

        public int SongsLimit
        {
            get
            {
                return this._songsLimit;
            }

            set
            {
                this._songsLimit = value;
            }
        }

        public int Price
        {
            get
            {
                return this._price;
            }

            set
            {
                this._price = value;
            }
        }

        public int Current
        {
            get
            {
                return this._current;
            }

            set
            {
                this._current = value;
            }
        }

        public bool OfferPackAvailed
        {
            get
            {
                return this._offerPackAvailed;
            }

            set
            {
                this._offerPackAvailed = value;
            }
        }

        public string Line1
        {
            get
            {
                return this._line1;
            }

            set
            {
                this._line1 = value;
            }
        }

        public string Line2
        {
            get
            {
                return this._line2;
            }

            set
            {
                this._line2 = value;
            }
        }

        public string ButtonText
        {
            get
            {
                return this._buttonText;
            }

            set
            {
                this._buttonText = value;
            }
        }

        public List<string> Notes
        {
            get
            {
                return this._notes;
            }

            set
            {
                this._notes = value;
            }
        }

        public ChangePlan ChangePlan
        {
            get
            {
                return this._changePlan;
            }

            set
            {
                this._changePlan = value;
            }
        }

        /// <summary>
        /// Hands back the stored list itself, so items added to the result land in this pack.
        /// </summary>
        public List<ChangePlan> ActionList
        {
            get
            {
                return this._actionList;
            }

            set
            {
                this._actionList = value;
            }
        }

        public List<InfoData> DisplayText
        {
            get
            {
                return this._displayText;
            }

            set
            {
                this._displayText = value;
            }
        }
    }
}

/*
 * Holds the subscription detail nested under SubscriptionDataPack.SubscriptionInfo. It has string
 * lists for Benefit, Info, PackInfoKeys and Status, and single strings for the status message, its
 * color, the pack info and ValidTill. Every property stores and returns its field unchanged, and
 * each list reads null until assigned.
 */
namespace JalleVik.Api.DataClass
{
    using System.Collections.Generic;

    public class SubscriptionInfo
    {
        private List<string> _Benefit;

        private string _statusMessageColor;

        private string _subscriptionPackInfo;

        private List<string> _Info;

        private string _validTill;

        /// <summary>
        /// Stored independently; nothing here ties these keys to the entries of Info or to
        /// SubscriptionPackInfo.
        /// </summary>
        private List<string> _packInfoKeys;

        private string _statusMessage;

        /// <summary>
        /// A list of strings, whereas SubscriptionDataPack.Status is a single string, so values
        /// cannot move between the two without conversion.
        /// </summary>
        private List<string> _Status;

        public List<string> Benefit
        {
            get
            {
                return this._Benefit;
            }

            set
            {
                this._Benefit = value;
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

        public string SubscriptionPackInfo
        {
            get
            {
                return this._subscriptionPackInfo;
            }

            set
            {
                this._subscriptionPackInfo = value;
            }
        }

        public List<string> Info
        {
            get
            {
                return this._Info;
            }

            set
            {
                this._Info = value;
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

        public List<string> PackInfoKeys
        {
            get
            {
                return this._packInfoKeys;
            }

            set
            {
                this._packInfoKeys = value;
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

        public List<string> Status
        {
            get
            {
                return this._Status;
            }

            set
            {
                this._Status = value;
            }
        }
    }
}

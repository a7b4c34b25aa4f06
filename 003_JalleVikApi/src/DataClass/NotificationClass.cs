/*
 * Holds a notification payload as string and int properties, plus a nested MetaDataClass carrying
 * Id, Url and Title. ParseJson turns a JSON string into a new NotificationClass through
 * Newtonsoft.Json. Any exception during parsing is swallowed, and the caller gets an object whose
 * fields are all at their defaults.
 */
using Newtonsoft.Json;

namespace JalleVik.Api.DataClass
{
    public class NotificationClass
    {
        private string _id;

        private string _title;

        /// <summary>
        /// Scr, Ao and Ac are ints that read 0 when the JSON omits them or when parsing falls back
        /// to defaults.
        /// </summary>
        private int _scr;

        private int _ao;

        private string _sound;

        private int _ac;

        private string _msg;

        private string _aok;

        private string _acncl;

        /// <summary>
        /// Null unless the JSON carries a meta object or a caller sets it, so check it before
        /// reading Meta.Url.
        /// </summary>
        private MetaDataClass _meta;

        public string Id
        {
            get
            {
                return this._id;
            }

            set
            {
                this._id = value;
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

        public int Scr
        {
            get
            {
                return this._scr;
            }

            set
            {
                this._scr = value;
            }
        }

        public int Ao
        {
            get
            {
                return this._ao;
            }

            set
            {
                this._ao = value;
            }
        }

        public string Sound
        {
            get
            {
                return this._sound;
            }

            set
            {
                this._sound = value;
            }
        }

        public int Ac
        {
            get
            {
                return this._ac;
            }

            set
            {
                this._ac = value;
            }
        }

        public string Msg
        {
            get
            {
                return this._msg;
            }

            set
            {
                this._msg = value;
            }
        }

        public string Aok
        {
            get
            {
                return this._aok;
            }

            set
            {
                this._aok = value;
            }
        }

        public string Acncl
        {
            get
            {
                return this._acncl;
            }

            set
            {
                this._acncl = value;
            }
        }

        public MetaDataClass Meta
        {
            get
            {
                return this._meta;
            }

            set
            {
                this._meta = value;
            }
        }

        /// <summary>
        /// An instance method that ignores its instance: it builds and returns a separate object
        /// and leaves this one untouched, so callers must use the return value.
        /// </summary>
        public NotificationClass ParseJson(string jsondata)
        {
            // Preset so that any exception from parsing still returns an object, with every string
            // and Meta null and every int 0.
            NotificationClass notify = new NotificationClass();

            try
            {
                // By default, Newtonsoft matches JSON keys to these properties without regard to
                // case. A JSON literal null makes this cast yield null, so the method can return
                // null as well as a defaulted object.
                notify = (NotificationClass)JsonConvert.DeserializeObject(jsondata, typeof(NotificationClass));
            }
            catch (System.Exception)
            {
            }

            return notify;
        }
    }

    /// <summary>
    /// The nested payload reached through NotificationClass.Meta; its three strings are stored and
    /// returned unchanged.
    /// </summary>
    public class MetaDataClass
    {
        private string _id;

        private string _url;

        private string _title;

        public string Id
        {
            get
            {
                return this._id;
            }

            set
            {
                this._id = value;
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
    }
}

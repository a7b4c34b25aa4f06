using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using JalleVik.Api.DataClass;

namespace JalleVik.Api
{
    /// <summary>
    /// Base class for models.
    /// Provides name changing notifications.
    /// </summary>
    public abstract class ModelBase : INotifyPropertyChanged
    {
        private static ItemData _sharingData;
        public bool hasError;
        /// <summary>
        /// Static, so all models share one item and each set replaces it.
        /// </summary>
        public static ItemData SharingData
        {
            get { return _sharingData; }
            set {  _sharingData = value; }
        }
        private string error;
        /// <summary>
        /// Occurs when a propert val is changed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the <seealso cref="PropertyChanged"/> event when a property val is changed.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        protected internal void RaisePropertyChanged([CallerMemberName]string propertyName ="")
        {
            // Copying to a local first means a handler removed on another thread between the null
            // check and the call cannot cause a null reference.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Event for data passing among pages.
        /// </summary>
        public event Action<KeyValuePair<string, object>> pageEvent;

        /// <summary>
        /// Raises page event.
        /// </summary>
        /// <param name="message">Pair of string and object. Must not be null.</param>
        protected internal void RaisePageEvent(KeyValuePair<string, object> message)
        {
            // Local copy for the same reason as in RaisePropertyChanged.
            Action<KeyValuePair<string, object>> handler = pageEvent;
            if (handler != null)
            {
                handler(message);
            }
        }

        public string Error
        {
            get { return error; }
            set
            {
                error = value;
                // Any assignment marks the model as failed, even null or an empty string; nothing
                // in this class sets hasError back to false.
                hasError = true;
            }
        }

        private bool _status;

        public bool ResponseStatus
        {
            get { return _status; }
            set { _status = value; }
        }

    }
}

/*
 * Names two network kinds a connection can be: Wifi or Mobile.
 */
using Windows.Storage;
using Windows.Storage.Streams;
using Newtonsoft.Json;


namespace DataBaseManager.HelperClass
{
    public enum NetworkMode
    {
        Wifi,
        Mobile
    }
}

/*
 * Two-valued shuffle switch; On is zero, so an unset field reads On.
 */
namespace DataBaseManager.HelperClass
{
    public enum SongShuffleMode
    {
        On,
        Off
    }
}

/*
 * Lists repeat choices: None, All or One; None is the default zero value.
 */
namespace DataBaseManager.HelperClass
{
    public enum SongRepeatMode
    {
        None,
        All,
        One,
    }
}

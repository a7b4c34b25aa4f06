/*
 * Declares an empty GlobalCache class that has no members or behaviour.
 */
namespace DataBaseManager.HelperClass
{
    public class GlobalCache
    {
    }
}

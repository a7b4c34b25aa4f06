/*
 * Holds three string constants, HELLOTUNE, RADIO and MUSIC, each equal to its own name.
 */
namespace DataBaseManager.HelperClass
{
    public struct PlayerModeHelper
    {
        public const string HELLOTUNE = "HELLOTUNE";
        public const string RADIO = "RADIO";
        public const string MUSIC = "MUSIC";
    }
}

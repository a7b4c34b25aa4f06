namespace JalleVik.Utility
{
    /// <summary>
    /// Holds one Player in a static field, so every CyvilioPlayer returns the same player.
    /// </summary>
    public sealed class CyvilioPlayer
    {
        static Player instance;

        public Player Current
        {
            get
            {
                if (instance == null)
                {
                    instance = new Player();
                }
                return instance;
            }
        }
    }
}

namespace DataBaseManager.HelperClass
{
    /// <summary>
    /// Holds one RentIds in a static field, so every RentIdsHelper returns the same rent list and
    /// download list.
    /// </summary>
    public sealed class RentIdsHelper
    {
        static RentIds instance;

        public RentIds Current
        {
            get
            {
                if (instance == null)
                {
                    instance = new RentIds();
                }
                return instance;
            }
        }
    }
}

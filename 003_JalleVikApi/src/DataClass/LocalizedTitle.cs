/*
 * Holds one title string for each of eight language-code properties; a code without a value stays
 * null, and no property notifies changes.
 */
namespace JalleVik.Api.DataClass
{
    public class LocalizedTitle : ModelBase
    {
        public string hi { get; set; }

        public string en { get; set; }

        public string pa { get; set; }

        public string bj { get; set; }

        public string ta { get; set; }

        public string kn { get; set; }

        public string te { get; set; }

        public string ba { get; set; }
    }
}

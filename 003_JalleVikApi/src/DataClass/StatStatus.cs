/*
 * Holds a Status string and a StatId string, each stored and returned unchanged. Nothing ties the
 * two together or checks their values.
 */
namespace JalleVik.Api.DataClass
{
    public class StatStatus : ModelBase
    {
        private string _status;

        private string _statId;

        public string Status
        {
            get
            {
                return this._status;
            }

            set
            {
                this._status = value;
            }
        }

        public string StatId
        {
            get
            {
                return this._statId;
            }

            set
            {
                this._statId = value;
            }
        }
    }
}

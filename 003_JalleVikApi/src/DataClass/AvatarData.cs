/*
 * Pairs a Uid string with an Avatar string. Both are stored and returned unchanged, with no
 * checks, and both read null until a caller sets them.
 */
namespace JalleVik.Api.DataClass
{
    public class AvatarData : ModelBase
    {
        private string _uid;

        private string _avatar;

        public string Uid
        {
            get
            {
                return this._uid;
            }

            set
            {
                this._uid = value;
            }
        }

        public string Avatar
        {
            get
            {
                return this._avatar;
            }

            set
            {
                this._avatar = value;
            }
        }
    }
}

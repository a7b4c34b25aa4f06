/*
 * Holds request parameters in a string-to-string dictionary that starts empty, so ParamItem is
 * non-null unless it is set to null.
 */
using System.Collections.Generic;

namespace JalleVik.Api.ApiHelper
{
    public class PostParameters
    {
        public Dictionary<string, string> ParamItem
        {
            get { return paramItem; }
            set { paramItem = value; }
        }
        private Dictionary<string, string> paramItem=new Dictionary<string,string>();
    }
}

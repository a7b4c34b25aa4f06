/*
 * Pairs one key name with a list of string values; KeyValue starts null and neither property
 * notifies changes.
 */
using System.Collections.Generic;
namespace JalleVik.Api.DataClass
{
    public class InfoData
    {
        private string _keyName;

        public string KeyName
        {
            get { return _keyName; }
            set { _keyName = value; }
        }
        private List<string> _keyValue;

        public List<string> KeyValue
        {
            get { return _keyValue; }
            set { _keyValue = value; }
        }
    }
}

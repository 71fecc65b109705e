/*
 * Serializable key/value pair of strings, both starting empty instead of null.
 */
using System;

namespace PriraVik.Integration.Business
{
    [Serializable]
    public class SampleDataItem
    {
        public string Key { get; set; }
        public string Value { get; set; }

        public SampleDataItem()
        {
            Key = "";
            Value = "";
        }
    }
}

/*
 * A serializable trim setting; each new instance gets a fresh GUID string as its ID and defaults
 * to trimming both ends.
 */
using System;

namespace PriraVik.DataHelper.Translation
{
    [Serializable]
    public class Trim
    {
        public Trim()
        {
            ID = Guid.NewGuid().ToString();
            TrimingType = TrimType.All;
        }
        public string ID { get; set; }
        public TrimType TrimingType { get; set; }
    }
}

/*
 * A trim setting with a new GUID string as its ID and TrimType.All as its default.
 */
using System;

namespace PriraVik.DataHelper.Translation
{
    [Serializable]
    public class Trim
    {
        public string ID { get; set; }

        public TrimType TrimingType { get; set; }

        public Trim()
        {
            ID = Guid.NewGuid().ToString();
            TrimingType = TrimType.All;
        }
    }
}

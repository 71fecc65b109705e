using System;

namespace PriraVik.DataHelper.Translation
{
    [Serializable]
    public class ImpliedDecimalSettings
    {
        public int Length { get; set; }
        public int DecimalLength { get; set; }

        public ImpliedDecimalSettings()
        {
            Length = 10;
            DecimalLength = 2;
        }
    }
}

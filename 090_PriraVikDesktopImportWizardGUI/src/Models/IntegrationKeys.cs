/*
 * Defines twenty-five fixed integration key strings and a Keys array that lists them in order, so
 * code can loop over every key or pick one by position.
 */
namespace PriraVik.Desktop.ImportWizard.GUI.Models
{
    public static class IntegrationKeys
    {

        /// <summary>
        /// Each value is used verbatim as an identifier string. Because these are const, the
        /// compiler copies the value into any assembly that references it, so a changed value
        /// reaches that assembly only when it is rebuilt.
        /// </summary>
        public const string Key1 = "IntegrationKey1_018779C2-D8679ADC64";
        public const string Key2 = "IntegrationKey2_028779C2-D8679ADC64";
        public const string Key3 = "IntegrationKey3_038779C2-D8679ADC64";
        public const string Key4 = "IntegrationKey4_048779C2-D8679ADC64";
        public const string Key5 = "IntegrationKey5_058779C2-D8679ADC64";
        public const string Key6 = "IntegrationKey6_068779C2-D8679ADC64";
        public const string Key7 = "IntegrationKey7_078779C2-D8679ADC64";
        public const string Key8 = "IntegrationKey8_088779C2-D8679ADC64";
        public const string Key9 = "IntegrationKey9_098779C2-D8679ADC64";
        public const string Key10 = "IntegrationKey10_108779C2-D8679ADC64";
        public const string Key11 = "IntegrationKey11_118779C2-D8679ADC64";
        public const string Key12 = "IntegrationKey12_128779C2-D8679ADC64";
        public const string Key13 = "IntegrationKey13_138779C2-D8679ADC64";
        public const string Key14 = "IntegrationKey14_148779C2-D8679ADC64";
        public const string Key15 = "IntegrationKey15_158779C2-D8679ADC64";
        public const string Key16 = "IntegrationKey16_168779C2-D8679ADC64";
        public const string Key17 = "IntegrationKey17_178779C2-D8679ADC64";
        public const string Key18 = "IntegrationKey18_188779C2-D8679ADC64";
        public const string Key19 = "IntegrationKey19_198779C2-D8679ADC64";
        public const string Key20 = "IntegrationKey20_208779C2-D8679ADC64";
        public const string Key21 = "IntegrationKey21_218779C2-D8679ADC64";
        public const string Key22 = "IntegrationKey22_228779C2-D8679ADC64";
        public const string Key23 = "IntegrationKey23_238779C2-D8679ADC64";
        public const string Key24 = "IntegrationKey24_248779C2-D8679ADC64";
        public const string Key25 = "IntegrationKey25_258779C2-D8679ADC64";

        /// <summary>
        /// Keys[i] holds Key(i+1): Keys[0] is Key1 and Keys[24] is Key25. static readonly prevents
        /// replacing the array but not overwriting its elements, so callers must not write into it.
        /// </summary>
        public static readonly string[] Keys = new string[]
        {
            Key1,
            Key2,
            Key3, 
            Key4,
            Key5,
            Key6, 
            Key7,
            Key8,
            Key9, 
            Key10,
            Key11,
            Key12,
            Key13,
            Key14,
            Key15,
            Key16,
            Key17,
            Key18,
            Key19,
            Key20,
            Key21,
            Key22,
            Key23,
            Key24,
            Key25
        };


    }
}

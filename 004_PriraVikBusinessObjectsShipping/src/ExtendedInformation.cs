using System;
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// Up to 25 extra keys an imported shipment carries so the integration can match it back to
    /// its row in the source system. Every key starts as an empty string.
    /// </summary>
    [Serializable]
    public class ExtendedInformation
    {
        [Description("Key 1")]
        public string Key1 { get; set; }

        [Description("Key 2")]
        public string Key2 { get; set; }

        [Description("Key 3")]
        public string Key3 { get; set; }

        [Description("Key 4")]
        public string Key4 { get; set; }

        [Description("Key 5")]
        public string Key5 { get; set; }

        [Description("Key 6")]
        public string Key6 { get; set; }

        [Description("Key 7")]
        public string Key7 { get; set; }

        [Description("Key 8")]
        public string Key8 { get; set; }

        [Description("Key 9")]
        public string Key9 { get; set; }

        [Description("Key 10")]
        public string Key10 { get; set; }

        [Description("Key 11")]
        public string Key11 { get; set; }

        [Description("Key 12")]
        public string Key12 { get; set; }

        [Description("Key 13")]
        public string Key13 { get; set; }

        [Description("Key 14")]
        public string Key14 { get; set; }

        [Description("Key 15")]
        public string Key15 { get; set; }

        [Description("Key 16")]
        public string Key16 { get; set; }

        [Description("Key 17")]
        public string Key17 { get; set; }

        [Description("Key 18")]
        public string Key18 { get; set; }

        [Description("Key 19")]
        public string Key19 { get; set; }

        [Description("Key 20")]
        public string Key20 { get; set; }

        [Description("Key 21")]
        public string Key21 { get; set; }

        [Description("Key 22")]
        public string Key22 { get; set; }

        [Description("Key 23")]
        public string Key23 { get; set; }

        [Description("Key 24")]
        public string Key24 { get; set; }

        [Description("Key 25")]
        public string Key25 { get; set; }

        public ExtendedInformation()
        {
            Key1 = "";
            Key2 = "";
            Key3 = "";
            Key4 = "";
            Key5 = "";
            Key6 = "";
            Key7 = "";
            Key8 = "";
            Key9 = "";
            Key10 = "";
            Key11 = "";
            Key12 = "";
            Key13 = "";
            Key14 = "";
            Key15 = "";
            Key16 = "";
            Key17 = "";
            Key18 = "";
            Key19 = "";
            Key20 = "";
            Key21 = "";
            Key22 = "";
            Key23 = "";
            Key24 = "";
            Key25 = "";
        }
    }
}

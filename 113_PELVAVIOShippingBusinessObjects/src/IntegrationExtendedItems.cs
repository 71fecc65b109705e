/*
 * Holds string lookup values that an imported record carries: ten keys, two links for each of four
 * records, a package key, an article key and a group key. The constructor sets all twenty-one to
 * an empty string, and CloneObject builds a fresh instance and assigns each value across one by
 * one.
 */
namespace PELVAVIO.Shipping.BusinessObjects
{
    using System.ComponentModel;

    /// <summary>
    /// Extra lookup values that an imported record carries, used to match it back to rows in the
    /// source system. The PriraVik keys and links, the PELVAVIO package and article keys and the DHL
    /// group key are separate sets.
    /// </summary>
    public class IntegrationExtendedItems
    {
        #region Constructor

        /// <summary>
        /// Starting every value at an empty string means a new instance reports empty rather than
        /// null for any key until a caller assigns one.
        /// </summary>
        public IntegrationExtendedItems()
        {
            //PriraVik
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
            ALink1 = "";
            ALink2 = "";
            BLink1 = "";
            BLink2 = "";
            CLink1 = "";
            CLink2 = "";
            DLink1 = "";
            DLink2 = "";

            //PELVAVIO
            PackageKey = "";
            ArticleKey = "";

            //DHL
            RalriNiaGroupKey = "";
        }

        #endregion

        #region Properties

        #region PriraVik

        #region Keys

        /// <summary>
        /// Each Description attribute only gives a readable label; the properties are plain
        /// auto-properties with no format checks, so any string, including null, is accepted.
        /// </summary>
        [Description("Integration Key 1")]
        public string Key1 { get; set; }
        [Description("Integration Key 2")]
        public string Key2{ get; set; }
        [Description("Integration Key 3")]
        public string Key3{ get; set; }
        [Description("Integration Key 4")]
        public string Key4{ get; set; }
        [Description("Integration Key 5")]
        public string Key5{ get; set; }
        [Description("Integration Key 6")]
        public string Key6{ get; set; }
        [Description("Integration Key 7")]
        public string Key7{ get; set; }
        [Description("Integration Key 8")]
        public string Key8{ get; set; }
        [Description("Integration Key 9")]
        public string Key9{ get; set; }
        [Description("Integration Key 10")]
        public string Key10{ get; set; }

        #endregion
        #region Links

        [Description("Integration Record A - Link 1")]
        public string ALink1{ get; set; }
        [Description("Integration Record A - Link 2")]
        public string ALink2{ get; set; }
        [Description("Integration Record B - Link 1")]
        public string BLink1{ get; set; }
        [Description("Integration Record B - Link 2")]
        public string BLink2{ get; set; }
        [Description("Integration Record C - Link 1")]
        public string CLink1{ get; set; }
        [Description("Integration Record C - Link 2")]
        public string CLink2{ get; set; }
        [Description("Integration Record D - Link 1")]
        public string DLink1{ get; set; }
        [Description("Integration Record D - Link 2")]
        public string DLink2{ get; set; }

        #endregion

        #endregion

        #region PELVAVIO

        [Description("Integration Package Lookup Key")]
        public string PackageKey { get; set; }
        [Description("Integration Article Lookup Key")]
        public string ArticleKey { get; set; }

        #endregion

        #region DHL

        /// <summary>
        /// Links an imported row to its group or RalriNia record.
        /// </summary>
        [Description("Integration Group / RalriNia Lookup Key")]
        public string RalriNiaGroupKey { get; set; }

        #endregion

        #endregion

        #region Method

        /// <summary>
        /// Strings are immutable, so assigning each reference gives a copy that is independent:
        /// setting a key on one instance never changes the other. A property added to the class
        /// must also be assigned here, or the copy keeps the constructor's empty string for it.
        /// </summary>
        public IntegrationExtendedItems CloneObject()
        {
            // The new instance already holds empty strings from its constructor; every one of them
            // is overwritten below.
            IntegrationExtendedItems copyFrom = new IntegrationExtendedItems();

            copyFrom.Key1 = this.Key1;
            copyFrom.Key2 = this.Key2;
            copyFrom.Key3 = this.Key3;
            copyFrom.Key4 = this.Key4;
            copyFrom.Key5 = this.Key5;
            copyFrom.Key6 = this.Key6;
            copyFrom.Key7 = this.Key7;
            copyFrom.Key8 = this.Key8;
            copyFrom.Key9 = this.Key9;
            copyFrom.Key10 = this.Key10;

            copyFrom.ALink1 = this.ALink1;
            copyFrom.ALink2 = this.ALink2;
            copyFrom.BLink1 = this.BLink1;
            copyFrom.BLink2 = this.BLink2;
            copyFrom.CLink1 = this.CLink1;
            copyFrom.CLink2 = this.CLink2;
            copyFrom.DLink1 = this.DLink1;
            copyFrom.DLink2 = this.DLink2;
            
            copyFrom.ArticleKey = this.ArticleKey;
            copyFrom.PackageKey = this.PackageKey;
            copyFrom.RalriNiaGroupKey = this.RalriNiaGroupKey;

            return copyFrom;
        }

        #endregion
    }
}

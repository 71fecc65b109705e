/*
 * Serializable record of one backed-up sub item: its XML, two type fields, two integer codes, a
 * description and a unique id.
 */
namespace PriraVik.Integration.DataProvider.Backup
{
    using System;
    
    
    [Serializable]
    public class SubItemBackup
    {
        /// <summary>
        /// Strings start empty rather than null, and both integer codes start at -5 rather than
        /// zero.
        /// </summary>
        public SubItemBackup()
        {
            this.ObjectXML = "";
            this.ObjectType = "";
            this.SubType = -5;
            this.JoinType = -5;
            this.Description = "";
            this.UniqueID = "";
        }
        public string ObjectXML { get; set; }
        public string ObjectType { get; set; }
        public int SubType { get; set; }
        public int JoinType { get; set; }
        public string Description { get; set; }
        public string UniqueID { get; set; }
    }
}

/*
 * Serializable record that carries one saved setting by name, type and subtype, with the setting
 * object held as a string in Base64ObjectXML; all four fields start empty.
 */
using System;
using PriraVik.BusinessObjects.Enums;

namespace PriraVik.BusinessObjects
{
    [Serializable]
    public class SettingFileBackup
    {
        public string Name { get; set; }
        public string SettingType { get; set; }
        public string SubType { get; set; }
        public string Base64ObjectXML { get; set; }

        public SettingFileBackup()
        {
            this.Name = "";
            this.SettingType = "";
            this.SubType = "";
            this.Base64ObjectXML = "";
        }
    }
}

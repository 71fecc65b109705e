/*
 * Holds the save options read by Pickticket.Create: whether to copy the finished label, and where
 * to copy it. The default path is Paths.LabelPath, then "Label_", a time stamp and ".XPS". Saving
 * stays off until IsEnabled is set.
 */
using PriraVik.Label.PaperLabel;
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace PriraVik.Label.PaperLabelPrinter
{
    [Guid("B25E0387-3BA4-40DB-AFE1-3577D35CA7E3")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class SaveData : _SaveData
    {
        public Boolean IsEnabled { get; set; }
        public String Path { get; set; }

        public SaveData()
        {
            this.IsEnabled = false;
            this.Path = Paths.LabelPath + "Label_" + DateTime.Now.ToString("MMddyyyy_HHmmss_fffff") + @".XPS";
        }
    }
}

/*
 * Extends Reference with the raw text of one imported row. The text is kept whole in OriginalData
 * and split into cells on "⊄⊅" each time OriginalDataArray is read.
 */
using PriraVik.LargeBatch.BusinessObjects.SALM;
using System;
using System.Xml.Serialization;

namespace PriraVik.Desktop.LargeBatch.Models
{
    [Serializable]
    public class SALMReference : Reference
    {
        [System.ComponentModel.Description("NOTIMPORTABLE")]
        private string CellDevider = "⊄⊅";

        [System.ComponentModel.Description("NOTIMPORTABLE")]
        public string OriginalData { get; set; }

        [System.ComponentModel.Description("NOTIMPORTABLE")]
        public string[] OriginalDataArray
        {
            get
            {
                return this.OriginalData.Split(new string[] { CellDevider }, StringSplitOptions.None);
            }
        }

        /// <summary>
        /// With OriginalData empty, OriginalDataArray returns a single empty cell. Status,
        /// inherited from Reference, also starts empty.
        /// </summary>
        public SALMReference()
        {
            OriginalData = "";
            this.Status = "";
        }
    }
}

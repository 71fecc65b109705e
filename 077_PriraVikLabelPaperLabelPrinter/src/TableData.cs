/*
 * Holds one table of rows for a label, tied to IntegrationID, which starts at -1. Pickticket
 * copies IntegrationID and each row's items into the PaperLabel library's table type when it
 * builds a label.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace PriraVik.Label.PaperLabelPrinter
{
    [Guid("E69532FA-68D3-452D-9D49-9EEE4C596AFB")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class TableData
    {
        public int IntegrationID {get; set;} //Starting Row Integration Fields
        private List<TableRowData> _Data;
        public TableRowData[] Data
        {
            get { return _Data.ToArray(); }
            // Unlike the array setters in IntegrationData, assigning Data appends the given rows
            // to those already stored. Call ClearRows first to replace them.
            set
            {
                if (this._Data == null)
                {
                    this._Data = new List<TableRowData>();
                }
                this._Data.AddRange(value);
            }
        }

        public TableData()
        {
            this.IntegrationID = -1;
            this._Data = new List<TableRowData>();
        }
        public void ClearRows()
        {
            if (this._Data == null)
            {
                this._Data = new List<TableRowData>();
            }
            this._Data.Clear();
        }
        public void AddRow(TableRowData r)
        {
            if (this._Data == null)
            {
                this._Data = new List<TableRowData>();
            }
            this._Data.Add(r);
        }
    }
}

/*
 * Holds one row of string cells for a table. Add stores null as an empty string, and AddItems
 * passes each element through Add, so a row built with those methods holds no null. Assigning
 * Items directly copies the array exactly as given.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace PriraVik.Label.PaperLabelPrinter
{
    [Guid("8BB945A5-E09D-4E80-9CF8-4B5878556179")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class TableRowData : _TableRowData
    {
        private List<String> _Items;
        public String[] Items
        {
            // Get returns a new array each time, so changing that array does not change the row.
            get { return _Items.ToArray(); }
            set {                
                _Items.Clear();
                _Items.AddRange(value);
            }
        }

        public TableRowData()
        {
            this._Items = new List<String>();
        }
        public void Add(String o)
        {
            if (this._Items == null)
            {
                this._Items = new List<String>();
            }
            if (o == null)
            {
                this._Items.Add("");
            }
            else
            {
                this._Items.Add(o);
            }
        }
        public void Clear()
        {
            if (this._Items == null)
            {
                this._Items = new List<String>();
            }
            this._Items.Clear();
        }
        public void AddItems(String[] o)
        {
            // A null array throws here before anything is added.
            foreach (String s in o)
            {
                Add(s);
            }
        }
    }
}

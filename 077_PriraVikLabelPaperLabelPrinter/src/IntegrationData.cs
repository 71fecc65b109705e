/*
 * Holds the input for one label run: numbered field values, label file names, table rows, and the
 * save and print options that Pickticket.Create reads. The class is exposed to COM with a fixed
 * Guid and the _IntegrationData interface. Callers fill it with the Add and Clear methods or by
 * assigning whole arrays. Pickticket converts the three lists into the PaperLabel library's own
 * IntegrationData each time it builds a label.
 */
using PriraVik.Label.PaperLabel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace PriraVik.Label.PaperLabelPrinter
{
    [Guid("ED8B8748-E61B-4C72-8F4F-FBA507611B0F")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class IntegrationData : _IntegrationData
    {
        private List<IntegrationField> _IntegrationFields;
        private List<string> _LabelFiles;
        private List<TableData> _TableData;

        private SaveData _Save;
        public SaveData Save
        {
            get { return _Save; }
            set { _Save = value; }
        }

        private PrintData _Print;
        public PrintData PrintInformation
        {
            get { return _Print; }
            set { _Print = value; }
        }

        /// <summary>
        /// Get returns a new array on each call. The array is a copy, but its IntegrationField
        /// objects are the stored ones. Editing an element's Value changes the stored field;
        /// replacing an element in the array does not.
        /// </summary>
        public IntegrationField[] IntegrationsFields
        {
            get { return this._IntegrationFields.ToArray(); }
            set
            {
                // The list is cleared before AddRange runs, so assigning null empties the list and
                // then throws ArgumentNullException.
                this._IntegrationFields.Clear();
                this._IntegrationFields.AddRange(value);
            }
        }

        public string[] LabelFiles
        {
            get { return this._LabelFiles.ToArray(); }
            set
            {
                this._LabelFiles.Clear();
                this._LabelFiles.AddRange(value);
            }
        }

        public TableData[] TablesData
        {
            get { return this._TableData.ToArray(); }
            set
            {
                this._TableData.Clear();
                this._TableData.AddRange(value);
            }
        }

        /// <summary>
        /// Save and PrintInformation start with their own defaults, so a fresh object has printing
        /// set to DoNotPrint and saving disabled.
        /// </summary>
        public IntegrationData()
        {
            _IntegrationFields = new List<IntegrationField>();
            _LabelFiles = new List<string>();
            _TableData = new List<TableData>();
            _Print = new PrintData();
            _Save = new SaveData();
        }

        /// <summary>
        /// Adds Integration Field to label
        /// </summary>
        public void AddIntegrationField(IntegrationField fld)
        {
            // The null guard lets this run even if the list was never built. Adding the same field
            // twice stores it twice.
            if (_IntegrationFields == null)
            {
                _IntegrationFields = new List<IntegrationField>();
            }
            _IntegrationFields.Add(fld);
        }

        /// <summary>
        /// Adds Integration Field to label
        /// </summary>
        public void AddIntegrationFields(int id, string value)
        {
            IntegrationField d = new IntegrationField(id, value);
            AddIntegrationField(d);
        }

        public void ClearIntegrationFields()
        {
            if (_IntegrationFields == null)
            {
                _IntegrationFields = new List<IntegrationField>();
            }
            _IntegrationFields.Clear();
        }

        public void AddLabelFile(string s)
        {
            if (_LabelFiles ==null)
            {
                _LabelFiles = new List<string>();
            }
            _LabelFiles.Add(s);
        }

        public void ClearLabelFiles()
        {
            if (_LabelFiles == null)
            {
                _LabelFiles = new List<string>();
            }
            _LabelFiles.Clear();
        }

        public void AddTableData(TableData d)
        {
            if (_TableData == null)
            {
                _TableData = new List<TableData>();
            }
            _TableData.Add(d);
        }

        public void ClearTableData()
        {
            if (_TableData == null)
            {
                _TableData = new List<TableData>();
            }
            _TableData.Clear();
        }

    }
}

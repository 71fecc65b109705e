/*
 * Plain data holder for one record parsed from an input line: version and serial strings, a unit
 * date and time, the barcodes read, three dimensions, a dimension confidence, a parcel type and a
 * weight. LogMessage serializes it with XmlSerializer, so its public read/write properties are
 * what appear in log output, and ParsedFile keeps a list of them per file. No setter validates or
 * converts its value.
 */
using System;
using System.Collections.Generic;

namespace PriraVik.Beacon.BusinessObjects
{
    public class ParsedDataElement
    {
        private string _InterfaceSoftwareVersion;
        private string _SerialRecordNumber;
        private DateTime _UnitLocalTime;
        private DateTime _UnitLocalDate;
        private int _RecordBarcodeCount;
        private List<BarcodeData> _Barcodes;
        private double _Length;
        private double _Width;
        private double _Height;
        private string _DimConfidence;
        private int _ParcelType;
        private double _Weight;

        /// <summary>
        /// Both dates start at fixed early values rather than DateTime.MinValue, and DimConfidence
        /// starts as the text 0. ParcelType is not assigned and stays 0. RecordBarcodeCount is
        /// stored on its own and is not kept in step with Barcodes.Count.
        /// </summary>
        public ParsedDataElement()
        {
            _InterfaceSoftwareVersion = "";
            _SerialRecordNumber = "";
            _UnitLocalDate = new DateTime(1900, 01, 01);
            _UnitLocalTime = new DateTime(1900, 01, 01, 01, 01, 01);
            _RecordBarcodeCount = 0;
            _Barcodes = new List<BarcodeData>();
            _Length = 0.0;
            Width = 0.0;
            Height = 0.0;
            _DimConfidence = "0";
            _Weight = 0.0;
        }

        public string InterfaceSoftwareVersion
        {
            get { return _InterfaceSoftwareVersion; }
            set { _InterfaceSoftwareVersion = value; }
        }

        public string SerialRecordNumber
        {
            get { return _SerialRecordNumber; }
            set { _SerialRecordNumber = value; }
        }

        public DateTime UnitLocalTime
        {
            get { return _UnitLocalTime; }
            set { _UnitLocalTime = value; }
        }

        public DateTime UnitLocalDate
        {
            get { return _UnitLocalDate; }
            set { _UnitLocalDate = value; }
        }

        public int RecordBarcodeCount
        {
            get { return _RecordBarcodeCount; }
            set { _RecordBarcodeCount = value; }
        }

        /// <summary>
        /// The setter accepts any list, including null, and replaces the one created by the
        /// constructor.
        /// </summary>
        public List<BarcodeData> Barcodes
        {
            get { return _Barcodes; }
            set { _Barcodes = value; }
        }

        public double Length
        {
            get { return _Length; }
            set { _Length = value; }
        }

        public double Width { 
            get { return _Width; } 
            set { _Width = value; } }

        public double Height
        {
            get { return _Height; }
            set { _Height = value; }
        }

        public string DimConfidence
        {
            get { return _DimConfidence; }
            set { _DimConfidence = value; }
        }

        public int ParcelType
        {
            get { return _ParcelType; }
            set { _ParcelType = value; }
        }

        public double Weight
        {
            get { return _Weight; }
            set { _Weight = value; }
        }
    }
}

/*
 * Pairs a decoded barcode's text with a confidence factor, which start as an empty string and
 * zero; the class only stores these two values.
 */
using System;

namespace PriraVik.Beacon.BusinessObjects
{
    [Serializable()]
    public class BarcodeData
    {
        // Class variables.
        private String _BarcodeText;
        private double _BarcodeConfidenceFactor;

        public String BarcodeText
        {
            get { return _BarcodeText; }
            set { _BarcodeText = value; }
        }

        public double BarcodeConfidenceFactor
        {
            get { return _BarcodeConfidenceFactor; }
            set { _BarcodeConfidenceFactor = value; }
        }

        public BarcodeData()
        {
            _BarcodeText = "";
            _BarcodeConfidenceFactor = 0;
            
        }
        
    }
}

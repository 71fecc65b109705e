/*
 * A serializable holder that groups three settings objects, for rate, track and transit, with a
 * file path string and an SQLDSN string, each exposed through a plain get/set property over a
 * private field.
 */
using PriraVik.MIBEVIO.BusinessObjects.Models;
using System;
using System.Linq;

namespace PriraVik.Desktop.MIBEVIO.Batches
{
    /// <summary>
    /// Consolidate the settings objects from Configure Screen batch export/Import
    /// </summary>
    [Serializable]
    public class MIBEVIO_BatchSettings
    {
        private MIBEVIO_BatchRateSettings _batchRate;
        private MIBEVIO_BatchTrackSettings _batchTrack;
        private MIBEVIO_BatchTransitSettings _batchTransit;
        private string  _FilePath;
        private string                          _SQLDSN;


        /// <summary>
        /// Gives every property a non-null starting value: a new instance of each settings class
        /// and string.Empty for both strings. The setters accept any value, including null.
        /// </summary>
        public MIBEVIO_BatchSettings()
        {
            batchRate = new MIBEVIO_BatchRateSettings();
            batchTrack = new MIBEVIO_BatchTrackSettings();
            batchTransit = new MIBEVIO_BatchTransitSettings();
            FilePath = string.Empty;
            SQLDSN = string.Empty;
        }

        public PriraVik.MIBEVIO.BusinessObjects.Models.MIBEVIO_BatchRateSettings batchRate
        {
            get { return _batchRate; }
            set { _batchRate = value; }
        }

        public PriraVik.MIBEVIO.BusinessObjects.Models.MIBEVIO_BatchTrackSettings batchTrack
        {
            get { return _batchTrack; }
            set { _batchTrack = value; }
        }

        public PriraVik.MIBEVIO.BusinessObjects.Models.MIBEVIO_BatchTransitSettings batchTransit
        {
            get { return _batchTransit; }
            set { _batchTransit = value; }
        }

        public string FilePath
        {
            get { return _FilePath; }
            set { _FilePath = value; }
        }

        public string SQLDSN
        {
            get { return _SQLDSN; }
            set { _SQLDSN = value; }
        }
    }
}

/*
 * Keeps an in-memory cache of loaded flat file data, one PELVAVIOFileDataSource per database ID.
 * Set stores or replaces an entry, Get and FileDataExist look one up, and LastLoadTime reads its
 * timestamp with a 1900-01-01 fallback. ClearAll empties the cache; the flat file popup view model
 * calls it each time it starts a save.
 */
using Unity;
using System;
using System.CodeDom;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace PELVAVIO.Import.FlatFile.Services
{
    public interface ITNTFileLoadDetails
    {
        void ClearAll();
        PELVAVIOFileDataSource Get(int id);
        void Set(PELVAVIOFileDataSource d);
        bool FileDataExist(int id);
        DateTime LastLoadTime(int? id);
    }
    public class PELVAVIOFileLoadDetails : ITNTFileLoadDetails
    {
        /// <summary>
        /// Cached entries; the constructor fills this with an empty list, and Set keeps at most one
        /// entry per DatabaseID.
        /// </summary>
        private List<PELVAVIOFileDataSource> _Files;
        private IUnityContainer _Container;

        public PELVAVIOFileLoadDetails(IUnityContainer container)
        {
            _Container = container;
            ClearAll();
        }

        public bool FileDataExist(int id)
        {
            if (_Files == null) { return false; }
            // True when any cached entry carries this ID.
            return _Files.Count(k => k.DatabaseID == id) > 0;
        }

        /// <summary>
        /// With a null ID or no entry, returns the same placeholder a new PELVAVIOFileDataSource
        /// starts with.
        /// </summary>
        public DateTime LastLoadTime(int? id)
        {
            DateTime d = new DateTime(1900, 01, 01);
            if(id != null && FileDataExist(Convert.ToInt32(id)))
            {
                d = Get(Convert.ToInt32(id)).LastLoadTime;
            }
            return d;
        }

        public PELVAVIOFileDataSource Get(int id)
        {
            if (FileDataExist(id))
            {
                // Reached only after FileDataExist succeeds, so First finds a match; a missing ID
                // returns null instead.
                return _Files.First(k => k.DatabaseID == id);
            }
            return null;
        }

        public void Set(PELVAVIOFileDataSource d)
        {
            // Negative IDs are rejected, including the -50 a new PELVAVIOFileDataSource starts
            // with, so a source needs a real ID before it can be cached.
            if (d == null || d.DatabaseID < 0) { return; }

            if (_Files == null)
                _Files = new List<PELVAVIOFileDataSource>();

            // Replacing by remove-then-add keeps one entry per ID; setting ID 7 twice leaves only
            // the second object, now at the end of the list.
            if (_Files.Count(k => k.DatabaseID == d.DatabaseID) > 0)
            {
                _Files.RemoveAll(k => k.DatabaseID == d.DatabaseID);
            }
            _Files.Add(d);
        }

        public void ClearAll()
        {
            _Files = new List<PELVAVIOFileDataSource>();
        }
    }

    public class PELVAVIOFileDataSource
    {
        public int DatabaseID { get; set; }
        public DateTime LastLoadTime { get; set; }
        public DataSet DataSet { get; set; }
        public DataSet SchemaDataSet { get; set; }

        public bool CompletedFirstRead { get; set; }

        /// <summary>
        /// Defaults mark an uncached source: ID -50, which Set rejects, the 1900-01-01 load time,
        /// an empty DataSet and no schema yet.
        /// </summary>
        public PELVAVIOFileDataSource()
        {
            DatabaseID = -50;
            LastLoadTime = new DateTime(1900, 01, 01);
            DataSet = new DataSet();
            SchemaDataSet = null;
            CompletedFirstRead = false;
        }
    }
}

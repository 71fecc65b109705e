/*
 * Compares import sources by Name, ImportType, FileOrConnection and WorksheetOrDatatable, for use
 * wherever an IEqualityComparer<IImportSource> is needed.
 */
using System.Collections.Generic;

namespace PriraVik.DataHelper.ImportSource
{
    public class ImportSourceEquality : IEqualityComparer<IImportSource>
    {

        #region IEqualityComparer<IImportSource> Members

        /// <summary>
        /// Both arguments must be non-null.
        /// </summary>
        public bool Equals(IImportSource x, IImportSource y)
        {
            if (x.Name == y.Name &&
                x.ImportType == y.ImportType &&
                x.FileOrConnection == y.FileOrConnection &&
                x.WorksheetOrDatatable == y.WorksheetOrDatatable)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns 0 for every object, so hash-based collections using this comparer decide matches
        /// by Equals alone.
        /// </summary>
        public int GetHashCode(IImportSource obj)
        {
            int hashCode = 0;
            var shash = obj.GetType().GetHashCode() ^ obj.Name.GetHashCode();


            return hashCode;
        }

        #endregion
    }
}

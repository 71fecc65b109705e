/*
 * Groups eleven integer counters that migration code can set or increment and later read back, one
 * for each kind of record or batch outcome it tallies. Each counter is a private field behind a
 * get/set property. The setters shown only assign, with no validation, so a counter accepts
 * negative values. The constructor starts every counter at zero by assigning through the
 * properties.
 */
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.MIBEVIO.Models
{
    /// <summary>
    /// Convenience method to group all inserts in migration to the database.
    /// </summary>
    public class ToolboxInserts : BaseModel
    {
        /// <summary>
        /// Backing fields; the constructor and callers reach each one only through its matching
        /// property below.
        /// </summary>
        private int _AddressBookCount;
        private int _DimensionCount;
        private int _ThirdPartyCount;
        private int _WebServiceCount;
        private int _SenderCount;
        private int _UniqueSenderLTLCount;
        private int _BatchFileNotFoundCount;
         private int _BatchRateFileCount;
        private int _BatchTrackFileCount;
        private int _BatchTransitFileCount;
        private int _BatchDSNNotMigrated;

        public ToolboxInserts()
        {
            // The chained assignment evaluates right to left, passing 0 through every setter in
            // turn. Int fields already default to 0, so this only makes the starting state
            // explicit.
            AddressBookCount    =
            DimensionCount      =
            ThirdPartyCount     =
            WebServiceCount     =
            SenderCount         =
            UniqueSenderLTLCount =
            BatchFileNotFoundCount =
            BatchRateFileCount =
            BatchTrackFileCount =
            BatchTransitFileCount =
            BatchDSNNotMigrated =
             0;
        }

        /// <summary>
        /// Incrementing past int.MaxValue wraps to a negative value, because C# integer arithmetic
        /// is unchecked unless the project turns checking on.
        /// </summary>
        public int AddressBookCount { get { return this._AddressBookCount; } set { this._AddressBookCount = value; } }

        public int DimensionCount { get { return this._DimensionCount; } set { this._DimensionCount = value; } }

        public int ThirdPartyCount { get { return this._ThirdPartyCount; } set { this._ThirdPartyCount = value; } }

        public int WebServiceCount { get { return this._WebServiceCount; } set { this._WebServiceCount = value; } }

        /// <summary>
        /// This setter leaves out "this." but writes the same backing field pattern as the other
        /// properties.
        /// </summary>
        public int SenderCount { get { return this._SenderCount; } set { _SenderCount = value; } }

        public int UniqueSenderLTLCount { get { return this._UniqueSenderLTLCount; } set { this._UniqueSenderLTLCount = value; } }

        public int BatchFileNotFoundCount { get { return this._BatchFileNotFoundCount; } set { this._BatchFileNotFoundCount = value; } }


        /// <summary>
        /// Batch Rate file count
        /// </summary>
        public int BatchRateFileCount { get { return this._BatchRateFileCount; } set { this._BatchRateFileCount = value; } }

        /// <summary>
        /// Batch Track file count
        /// </summary>
        public int BatchTrackFileCount { get { return this._BatchTrackFileCount; } set { this._BatchTrackFileCount = value; } }

        /// <summary>
        /// Batch Tranist file count
        /// </summary>
        public int BatchTransitFileCount { get { return this._BatchTransitFileCount; } set { this._BatchTransitFileCount = value; } }

        /// <summary>
        /// Number of Batch Activity with DSN that could not be migrated (SHAT failure (duplicate))
        /// </summary>
        public int BatchDSNNotMigrated { get { return this._BatchDSNNotMigrated; } set { this._BatchDSNNotMigrated = value; } }


    }

}

/*
 * Hands out sequential consignment numbers from ranges kept in a single database row, using the
 * table's identity column as the counter. The constructor reads connection settings once, and
 * every operation then builds a fresh connection and entity context from them. Startup wipes the
 * table, writes the row with its current and future ranges, and reseeds the identity so the next
 * insert yields the range start. GetNext then deletes and re-inserts that row to draw the next
 * identity value. After each change, CheckRanges moves to the future range once the current one is
 * used up and publishes the remaining count through the event aggregator.
 */
namespace PELVAVIO.Shipping.DataProvider
{
    using System;
    using System.Linq;
    using PriraVik.Client.Infrastructure.Settings;
    using Microsoft.Practices.Prism.Events;
    using Unity;
    using System.Data.Common;
    using System.Data.Entity.Infrastructure;
    using System.Data.Entity;
    using PELVAVIO.Shipping.BusinessObjects;
    using PELVAVIO.Shipping.BusinessObjects.DataProviders;
    using PELVAVIO.Shipping.BusinessObjects.Events;
    using PriraVik.Client.Infrastructure.Adapters.Logging;
    using PriraVik.Languages;
    using Resources = PriraVik.Languages.Resources;


    /// <summary>
    /// Every method works on the first row the table returns. Startup clears the table before
    /// adding its one row.
    /// </summary>
    public class PELVAVIOConsignmentNumbersProvider : ITNTConsignmentNumbersProvider
    {
        #region Private Instance Variables

        /// <summary>
        /// The provider invariant name and connection string are loaded once in the constructor,
        /// and the Connection getter combines them each time it is read.
        /// </summary>
        private string _connectionString;
        private string _provider;
        private IUnityContainer _container;
        private ILogger _logger;
        private IEventAggregator _eventaggregator;
        private string _Result;

        #endregion

        #region Ctor

        public PELVAVIOConsignmentNumbersProvider(ILogger logger, IEventAggregator eventaggregator, IUnityContainer container)
        {
            // Settings are loaded only here, so a change to the stored connection takes effect
            // only in a new provider instance.
            DatabaseConnection WarehouseConnection = new DatabaseConnection();
            WarehouseConnection.Load();

            _connectionString = WarehouseConnection.ConnectionString;
            _provider = WarehouseConnection.Provider;
            _container = container;
            _logger = logger;
            _eventaggregator = eventaggregator;

        }

        #endregion

        #region Private Properties
        /// <summary>
        /// Each read builds a new, unopened connection from the provider factory, so no connection
        /// object is shared between operations.
        /// </summary>
        public DbConnection Connection
        {
            get
            {
                // Create the factory and connection to the database
                var factory = DbProviderFactories.GetFactory(_provider);
                var connection = factory.CreateConnection();
                connection.ConnectionString = _connectionString;
                return connection;
            }
        }

        /// <summary>
        /// False when no logger was injected, which makes LogItem do nothing instead of failing on
        /// a null logger.
        /// </summary>
        private bool loggingEnabled
        {
            get
            {
                if (_logger == null) return false;
                return _logger.LoggingEnabled();
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Resets the store to one row holding both ranges and primes the identity counter so the
        /// first GetNext returns currentStart.
        /// </summary>
        void ITNTConsignmentNumbersProvider.Startup(int currentStart, int currentEnd, int futureStart, int futureEnd)
        {
            Exception exceptionThrown = null;
            // The exception is kept and thrown only after the using block ends, so the context is
            // disposed before the caller sees the error.
            using (PELVAVIOConsignmentNumberEntity CurrentDb = new PELVAVIOConsignmentNumberEntity(Connection))
            {
                try
                {
                    //clear down previous items
                    var command = "DELETE FROM [PELVAVIOConsignmentNumbers]";
                    // All rows are removed, so afterwards the table holds only the row added
                    // below, and every FirstOrDefault call in this class reads that row.
                    CurrentDb.Database.ExecuteSqlCommand(command);
                    CurrentDb.SaveChanges();

                    //add initial line
                    PELVAVIOConsignmentNumber consignment = new PELVAVIOConsignmentNumber()
                    {
                        CurrentStart = currentStart,
                        CurrentEnd = currentEnd,
                        FutureStart = futureStart,
                        FutureEnd = futureEnd,
                        Previous = 0
                    };

                    // Previous 0 marks that no number has been issued from the current range yet,
                    // so GetRemainingCount counts the whole range.
                    var cons = CurrentDb.PELVAVIOConsignmentNumber.Add(consignment);
                    CurrentDb.SaveChanges();

                    //change the current counter start position
                    command = "DBCC CHECKIDENT('dbo.PELVAVIOConsignmentNumbers',RESEED," + (currentStart - 1).ToString() + ");";
                    // The runtime connection type name picks the SQL dialect: a name containing
                    // sqlce gets an ALTER COLUMN seed, and any other name gets the DBCC reseed.
                    // Example: currentStart 1000 reseeds to 999, so the next identity value is
                    // 1000, while the SQL CE form seeds at 1000 directly.
                    string type = Connection.GetType().ToString().ToLower();
                    if (type.Contains("sqlce"))
                    {
                        //SQLCE does not allow a reset for an identity column so need to drop and re-create it
                        command = "ALTER TABLE [PELVAVIOConsignmentNumbers] ALTER COLUMN [Current] IDENTITY(" + currentStart.ToString() + ",1)";
                    }

                    CurrentDb.Database.ExecuteSqlCommand(command);
                    CurrentDb.SaveChanges();
                    // The range check runs at once. A Startup whose current range already counts
                    // as exhausted (CurrentEnd equal to Previous, e.g. both 0) therefore switches
                    // straight to a non-zero future range, and the remaining-count event is
                    // published either way.
                    CheckRanges();
                }
                catch (Exception ex)
                {
                    // The wrapper carries the localized message followed by the caught message,
                    // and its inner exception is the caught exception's own InnerException.
                    exceptionThrown = new Exception(Resources.PELVAVIODatabaseProvider.ErrorSettingInitialConsignmentNumberRanges + Environment.NewLine + ex.Message.ToString(), ex.InnerException);
                    LogItem(exceptionThrown.Message, Priority.High, TraceEventType.Error, 2);

                }
            }
            if (exceptionThrown != null) throw exceptionThrown;
        }

        /// <summary>
        /// Checks if logging is enabled, and if so creates an entry in the log
        /// </summary>
        /// <param name="message">Message to be logged</param>
        /// <param name="p">Severity of the error</param>
        /// <param name="e">Type of error message this is e.g. warning or info notice</param>
        /// <param name="id">An arbitrary id to allow filtering</param>
        private void LogItem(string message, Priority p = Priority.Low, TraceEventType e = TraceEventType.Information, int id = 1)
        {
            if (loggingEnabled)
            {
                _logger.Log(message, "PELVAVIO SQL Provider", p, id, e);
            }
        }

        /// <summary>
        /// Returns the identity value the database assigns when the row is re-inserted. With no
        /// row, or with a row whose CurrentEnd is 0, nothing is written and the Current of the
        /// never-saved new entity is returned.
        /// </summary>
        int ITNTConsignmentNumbersProvider.GetNext()
        {
            Exception exceptionThrown = null;
            PELVAVIOConsignmentNumber consignment = new PELVAVIOConsignmentNumber();

            using (PELVAVIOConsignmentNumberEntity _currentDb = new PELVAVIOConsignmentNumberEntity(this.Connection))
            {
                try
                {
                    PELVAVIOConsignmentNumber previous = _currentDb.PELVAVIOConsignmentNumber.FirstOrDefault<PELVAVIOConsignmentNumber>();

                    // CurrentEnd 0 is the state CheckRanges sets once every range is used up, so
                    // no number is drawn.
                    if (previous != null && previous.CurrentEnd != 0)
                    {
                        // The values are copied into a new entity because an insert, not an
                        // update, is what makes the database assign the next identity value to
                        // Current.
                        consignment.CurrentEnd = previous.CurrentEnd;
                        consignment.CurrentStart = previous.CurrentStart;
                        consignment.FutureEnd = previous.FutureEnd;
                        consignment.FutureStart = previous.FutureStart;
                        consignment.Previous = previous.Previous;

                        //remove and re-add to generate new (sequential) ids
                        _currentDb.PELVAVIOConsignmentNumber.Remove(previous);
                        _currentDb.SaveChanges();

                        _currentDb.PELVAVIOConsignmentNumber.Add(consignment);
                        // After this save, Current holds the new identity. For example, after a
                        // reseed to 999 the first call gets 1000 and the next gets 1001.
                        _currentDb.SaveChanges();

                        //Set previous to current and save the record.
                        //need to do this as when an identity ID is set the previous property on the seeding record is set to be the same
                        consignment.Previous = consignment.Current;
                        // Storing the issued number in Previous lets CheckRanges detect the end of
                        // the range and lets GetRemainingCount count what is left.
                        _currentDb.SaveChanges();

                        // CheckRanges opens its own context and reads the row just saved here.
                        CheckRanges();
                    }
                }
                catch (Exception ex)
                {
                    exceptionThrown = new Exception(Resources.PELVAVIODatabaseProvider.ErrorGettingNextConsignmentNumber + Environment.NewLine + ex.Message.ToString(), ex.InnerException);
                    LogItem(exceptionThrown.Message, Priority.High, TraceEventType.Error, 2);
                }
                if (exceptionThrown != null) throw exceptionThrown;
                return consignment.Current;
            }
        }

        /// <summary>
        /// Overwrites Previous on the single row. With no row, the null reference is caught, logged
        /// and rethrown wrapped, as in the other methods.
        /// </summary>
        private void UpdatePrevious(int current)
        {
            Exception exceptionThrown = null;
            using (PELVAVIOConsignmentNumberEntity _currentDb = new PELVAVIOConsignmentNumberEntity(Connection))
            {
                try
                {
                    PELVAVIOConsignmentNumber previous = _currentDb.PELVAVIOConsignmentNumber.FirstOrDefault<PELVAVIOConsignmentNumber>();
                    previous.Previous = current;
                    _currentDb.SaveChanges();
                }
                catch (Exception ex)
                {
                    exceptionThrown = new Exception(Resources.PELVAVIODatabaseProvider.ErrorUpdatingPreviousConsignmentNumber + Environment.NewLine + ex.Message.ToString(), ex.InnerException);
                    LogItem(exceptionThrown.Message, Priority.High, TraceEventType.Error, 2);
                }
            }
            if (exceptionThrown != null) throw exceptionThrown;
        }

        /// <summary>
        /// Checks if the currently allocated range is exhausted and switches to the future one if one is set
        /// else resets the values and record is not usable any further.
        /// Finally send the remaining ids event
        /// </summary>
        private void CheckRanges()
        {
            // Runs after every Startup and after each number GetNext draws, so the exhaustion test
            // sees the latest Previous.
            Exception exceptionThrown = null;
            using (PELVAVIOConsignmentNumberEntity _currentDb = new PELVAVIOConsignmentNumberEntity(Connection))
            {
                try
                {
                    PELVAVIOConsignmentNumber consignment = _currentDb.PELVAVIOConsignmentNumber.FirstOrDefault<PELVAVIOConsignmentNumber>();

                    // Previous equals CurrentEnd only once the last number of the range has been
                    // issued. Example: with range 1000-1999 and future 5000-5999, issuing 1999
                    // makes SetCurrentRange set 5000-5999, reset Previous to 0 and reseed so 5000
                    // comes next, and the future range is then cleared.
                    if (consignment.CurrentEnd == consignment.Previous)
                    {
                        //end of range one was allocated from is current one so switch to new one
                        if (consignment.CurrentEnd != consignment.FutureEnd && consignment.FutureEnd != 0)
                        {
                            // SetCurrentRange and SetFutureRange each open their own context, and
                            // the row loaded here is not saved again, so their changes are not
                            // overwritten.
                            SetCurrentRange(consignment.FutureStart, consignment.FutureEnd);
                            SetFutureRange(0, 0);
                        }
                        else
                        {
                            // With no future range, or one ending where the current range ends,
                            // both ranges become 0, so GetNext stops drawing numbers and the count
                            // drops to 0.
                            SetCurrentRange(0, 0);
                            SetFutureRange(0, 0);
                        }
                    }

                    //get the count for the event
                    int count = GetRemainingCount();
                    // Subscribers get the count for both ranges together, taken after any switch
                    // above.
                    _eventaggregator.GetEvent<ConsignmentNumberUpdateEvent>().Publish(count);
                }
                catch (Exception ex)
                {
                    exceptionThrown = new Exception(Resources.PELVAVIODatabaseProvider.ErrorcheckingConsignmentNumberranges + Environment.NewLine + ex.Message.ToString(), ex.InnerException);
                    LogItem(exceptionThrown.Message, Priority.High, TraceEventType.Error, 2);
                }
            }
            if (exceptionThrown != null) throw exceptionThrown;
        }
        #endregion

        public string Result
        {
            get
            {
                return _Result;
            }

            set
            {
                _Result = value;
            }
        }

        /// <summary>
        /// Gets the current set of consignment ranges from the database
        /// </summary>
        /// <returns></returns>
        public PELVAVIOConsignmentNumbers GetConsignmentRanges()
        {
            // When the table has no row, the method returns a new PELVAVIOConsignmentNumbers with
            // its default values rather than null.
            Exception exceptionThrown = null;
            PELVAVIOConsignmentNumbers consignment = new PELVAVIOConsignmentNumbers();

            using (PELVAVIOConsignmentNumberEntity currentDb = new PELVAVIOConsignmentNumberEntity(Connection))
            {
                try
                {
                    if (currentDb.PELVAVIOConsignmentNumber.Count() > 0)
                    {
                        PELVAVIOConsignmentNumber cons = currentDb.PELVAVIOConsignmentNumber.FirstOrDefault<PELVAVIOConsignmentNumber>();

                        consignment.CurrentStart = cons.CurrentStart;
                        consignment.CurrentEnd = cons.CurrentEnd;
                        consignment.FutureStart = cons.FutureStart;
                        consignment.FutureEnd = cons.FutureEnd;
                        consignment.Previous = cons.Previous;
                    }
                }
                catch (Exception ex)
                {
                    exceptionThrown = new Exception(Resources.PELVAVIODatabaseProvider.ErrorGettingTheConsignmentNumberRanges + Environment.NewLine + ex.Message.ToString(), ex.InnerException);
                    LogItem(exceptionThrown.Message, Priority.High, TraceEventType.Error, 2);
                }
            }
            if (exceptionThrown != null) throw exceptionThrown;
            return consignment;
        }

        /// <summary>
        /// Sets the Current Range
        /// </summary>
        /// <param name="start"></param>
        /// <param name="end"></param>
        public void SetCurrentRange(int start, int end)
        {
            Exception exceptionThrown = null;
            using (PELVAVIOConsignmentNumberEntity currentDb = new PELVAVIOConsignmentNumberEntity(Connection))
            {
                try
                {
                    PELVAVIOConsignmentNumber cons = currentDb.PELVAVIOConsignmentNumber.FirstOrDefault<PELVAVIOConsignmentNumber>();
                    // Previous is reset to 0 so the new range counts as unused, and the old start
                    // is kept to decide whether the identity needs reseeding.
                    int oldStart = cons.CurrentStart;
                    cons.CurrentStart = start;
                    cons.CurrentEnd = end;
                    cons.Previous = 0;
                    currentDb.SaveChanges();

                    // Reseeding only when the start moves keeps a range whose end alone changes
                    // from restarting its numbering. Example: SetCurrentRange(0, 0) on a range
                    // that started at 1000 reseeds to -1, or uses IDENTITY(0,1) on SQL CE.
                    if(oldStart != start)
                    {
                        string command = "DBCC CHECKIDENT('PELVAVIOConsignmentNumbers',RESEED," + (start - 1).ToString() + ")";
                        // A new connection object is built here only to read its type name, the
                        // same dialect test that Startup uses.
                        string type = Connection.GetType().ToString().ToLower();
                        if (type.Contains("sqlce"))
                        {
                            //SQLCE does not allow a reset for an identity column so need to drop and re-create it
                            command = "ALTER TABLE [PELVAVIOConsignmentNumbers] ALTER COLUMN [Current] IDENTITY(" + start.ToString() + ",1)";
                        }

                        currentDb.Database.ExecuteSqlCommand(command);
                        currentDb.SaveChanges();
                    }
                }
                catch (Exception ex)
                {
                    exceptionThrown = new Exception(Resources.PELVAVIODatabaseProvider.ErrorSettingTheCurrentConsignmentNumberRange + Environment.NewLine + ex.Message.ToString(), ex.InnerException);
                    LogItem(exceptionThrown.Message, Priority.High, TraceEventType.Error, 2);
                }
            }
            if (exceptionThrown != null) throw exceptionThrown;
        }

        /// <summary>
        /// Sets the Future Range
        /// </summary>
        /// <param name="futureStart"></param>
        /// <param name="futureEnd"></param>
        public void SetFutureRange(int futureStart, int futureEnd)
        {
            Exception exceptionThrown = null;
            using (PELVAVIOConsignmentNumberEntity currentDb = new PELVAVIOConsignmentNumberEntity(Connection))
            {
                try
                {
                    // Only the future pair changes; the current range and Previous stay as they
                    // are, so a future range can be queued while numbers are still drawn from the
                    // current one.
                    PELVAVIOConsignmentNumber cons = currentDb.PELVAVIOConsignmentNumber.FirstOrDefault<PELVAVIOConsignmentNumber>();
                    cons.FutureStart = futureStart;
                    cons.FutureEnd = futureEnd;
                    currentDb.SaveChanges();
                }
                catch (Exception ex)
                {
                    exceptionThrown = new Exception(Resources.PELVAVIODatabaseProvider.ErrorSettingThePendingConsignmentNumberRange + Environment.NewLine + ex.Message.ToString(), ex.InnerException);
                    LogItem(exceptionThrown.Message, Priority.High, TraceEventType.Error, 2);
                }
            }
            if (exceptionThrown != null) throw exceptionThrown;
        }

        /// <summary>
        /// Gets the remaining count by working out the remaining ids from both ranges
        /// </summary>
        /// <returns></returns>
        public int GetRemainingCount()
        {
            int remainingConsignments = 0;
            using (PELVAVIOConsignmentNumberEntity currentDb = new PELVAVIOConsignmentNumberEntity(Connection))
            {
                try
                {
                    PELVAVIOConsignmentNumber cons = currentDb.PELVAVIOConsignmentNumber.FirstOrDefault<PELVAVIOConsignmentNumber>();
                    if (cons == null) return 0;
                    int currentRange = 0;
                    int futureRange = 0;

                    // CurrentEnd 0 is the used-up state, so the current range then adds nothing.
                    if (cons.CurrentEnd != 0)
                    {
                        // Previous 0 means nothing has been issued, so the whole range counts;
                        // otherwise only the numbers above the last issued one remain. Example:
                        // range 1000-1999 with Previous 1500 leaves 499, and a future 2000-2999
                        // adds 1000, for 1499 in all.
                        if (cons.Previous == 0) currentRange = cons.CurrentEnd - cons.CurrentStart + 1;
                        else currentRange = cons.CurrentEnd - cons.Previous;
                    }

                    if (cons.FutureEnd != 0) futureRange = cons.FutureEnd - cons.FutureStart + 1;

                    remainingConsignments = currentRange + futureRange;
                }
                catch (Exception)
                {
                }
            }
            // Any failure during the read is swallowed and 0 is returned, so CheckRanges publishes
            // 0 rather than throwing.
            return remainingConsignments;
        }
    }
}

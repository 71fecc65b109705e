/*
 * Registers an AS/400 ODBC data provider and its connection-string verbs in the application
 * database as a one-time seed. Seed resolves the seed, provider and verb stores from the Unity
 * container, then returns early if the seed record named by SeedName already exists. Otherwise it
 * removes any provider row carrying the same ID, inserts a fresh provider through AddItem, and
 * finally writes the seed record. The container must be supplied, through the constructor or the
 * Container property, before Seed is called.
 */
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Desktop.Import.ODBCDatabase.Data;
using PriraVik.Desktop.Import.ODBCDatabase.Models;
using Microsoft.Practices.Prism.Events;
using Unity;
using Unity.Resolution;
using System;

namespace PriraVik.Desktop.Import.ODBCDatabase.SEEDS
{
	public class DataProvider_AS400 : ISeedDatabase
	{
		private ILogger _logger;
		private IUnityContainer _Container;
		private IEventAggregator _EventAggregator;
		public string DescriptiveText
		{
			get
			{
				return "AS 400";
			}
		}

		public string ID
		{
			get
			{
				return "MS-AS400-0514-8D226A616";
			}
		}

		public DateTime SeedCreateDate
		{
			get
			{
				return new DateTime(2014, 6, 16);
			}
		}

		public string SeedName
		{
			get
			{
				// Yields "SEED_MS-AS400-0514-8D226A616", the key that SeedExists checks and the
				// seed record stores.
				return "SEED_" + ID;
			}
		}

		public string TableName
		{
			get
			{
				return "Data Providers, Verbs";
			}
		}

		public DataProvider_AS400(ILogger Logger, IUnityContainer Container, IEventAggregator EventAggregator)
		{
			_logger = Logger;
			_Container = Container;
			_EventAggregator = EventAggregator;
		}

		/// <summary>
		/// Leaves every field null, so Logger and Container have to be assigned before Seed runs.
		/// </summary>
		public DataProvider_AS400()
		{
		}

		public void Seed(string seedID)
		{
			IDatabaseUpdateSeedProvider databaseUpdateSeedProvider = this._Container.Resolve<IDatabaseUpdateSeedProvider>(new ResolverOverride[0]);
			IDataProviderProvider dataProviderProvider = this._Container.Resolve<IDataProviderProvider>(new ResolverOverride[0]);
			IDataProviderVerbProvider dataProviderVerbProvider = this._Container.Resolve<IDataProviderVerbProvider>(new ResolverOverride[0]);
			if (databaseUpdateSeedProvider == null)
			{
				this._logger.Log("DataProvider_SQLServer Database is missing.", "SQL Data Provider", Priority.Highest, 556, TraceEventType.Error);
			}
			else
			{
				if (dataProviderProvider == null)
				{
					this._logger.Log("database is missing.", "SQL Data Provider", Priority.Highest, 556, TraceEventType.Error);
				}
				else
				{
					if (dataProviderVerbProvider == null)
					{
						this._logger.Log("verb database is missing.", "SQL Data Provider", Priority.Highest, 556, TraceEventType.Error);
					}
					else
					{
						// Makes the seed idempotent: once the record from the end of this method
						// exists, later calls change nothing.
						if (databaseUpdateSeedProvider.SeedExists(this.SeedName))
						{
							return;
						}
						// Any exception while looking up or removing an earlier copy is ignored,
						// and the insert below still runs.
						try
						{
							DataProviderType dataProviderType = dataProviderProvider.Get(this.ID);
							if (dataProviderType != null && dataProviderType.DatabaseID != null)
							{
								// Verbs are removed by the provider's database ID before the
								// provider row itself, so none are left pointing at a deleted
								// provider.
								dataProviderVerbProvider.DeleteProvider(dataProviderType.DatabaseID.Value);
								dataProviderProvider.Delete(dataProviderType.DatabaseID.Value);
							}
						}
						catch (Exception)
						{
						}
						this.AddItem(dataProviderProvider, dataProviderVerbProvider);
						DatabaseUpdateItem databaseUpdateItem = new DatabaseUpdateItem
						{
							AppliedDate = DateTime.Now,
							SeedName = this.SeedName,
							TableName = this.TableName
						};
						// Written only after AddItem returns, so if AddItem throws, the seed is
						// not marked as applied and a later call tries again.
						databaseUpdateSeedProvider.Insert(databaseUpdateItem);
					}
				}
			}
		}

		private void AddItem(IDataProviderProvider pdb, IDataProviderVerbProvider vdb)
		{
			// DateFormat renders a date such as 16 June 2014 13:05:00 as "2014-06-16-13.05.00",
			// and DriverKeyWords lists the driver names treated as this provider.
			DataProviderType dataProviderType = new DataProviderType
			{
				Driver = "Client Access ODBC Driver (32-bit)",
				InsertAllowed = true,
				InsertDate = new DateTime?(DateTime.Now),
				Name = "AS/400",
				NumericEncloser = "",
				StoredProcedureAllowed = true,
				StringEncloser = "'",
				DateFormat = "yyyy-MM-dd-HH.mm.ss",
				DateEncloser = "'",
				TableNameRequiredOnFields = true,
				TableQualifier = "",
				UpdateAllowed = true,
				ProviderGUID = this.ID,
				DriverKeyWords = new string[]
				{
					"Client Access ODBC Driver (32-bit)",
					"iSeries Access ODBC Driver",
					"AS400",
					"AS/400"
				}
			};
			// The id returned by Insert becomes ProviderID on all four verbs, so the provider has
			// to be inserted first.
			int id = pdb.Insert(dataProviderType);
			vdb.Insert(this.UID(id));
			vdb.Insert(this.PWD(id));
			vdb.Insert(this.MGDSN(id));
			vdb.Insert(this.System(id));
		}

		private VerbItem UID(int id)
		{
			return new VerbItem
			{
				ProviderID = new int?(id),
				Description = "User Name",
				Encrypt = false,
				Required = false,
				Verb = "UID"
			};
		}

		/// <summary>
		/// The only verb flagged for encryption.
		/// </summary>
		private VerbItem PWD(int id)
		{
			return new VerbItem
			{
				ProviderID = new int?(id),
				Description = "Password",
				Encrypt = true,
				Required = false,
				Verb = "Pwd"
			};
		}

		/// <summary>
		/// The only verb marked as required; the other three are optional.
		/// </summary>
		private VerbItem System(int id)
		{
			return new VerbItem
			{
				ProviderID = new int?(id),
				Description = "System",
				Encrypt = false,
				Required = true,
				Verb = "System"
			};
		}

		private VerbItem MGDSN(int id)
		{
			return new VerbItem
			{
				ProviderID = new int?(id),
				Description = "MGDSN",
				Encrypt = false,
				Required = false,
				Verb = "MGDSN"
			};
		}

		/// <summary>
		/// False whenever no logger is set, so LogItem is a no-op without one.
		/// </summary>
		private bool loggingEnabled
		{
			get
			{
				return this._logger != null && this._logger.LoggingEnabled();
			}
		}

		/// <summary>
		/// Logs under the "Import Provider ODBC" category, defaulting to Short priority, Transfer
		/// event type and id 1.
		/// </summary>
		private void LogItem(string message, Priority p = Priority.Short, TraceEventType e = TraceEventType.Transfer, int id = 1)
		{
			if (this.loggingEnabled)
			{
				this._logger.Log(message, "Import Provider ODBC", p, id, e);
			}
		}

		/// <summary>
		/// These setters are how a parameterless instance receives its dependencies.
		/// </summary>
		public ILogger Logger
		{
			get
			{
				return this._logger;
			}
			set
			{
				this._logger = value;
			}
		}

		public IUnityContainer Container
		{
			get
			{
				return this._Container;
			}
			set
			{
				this._Container = value;
			}
		}

		public IEventAggregator EventAggregator
		{
			get
			{
				return this._EventAggregator;
			}
			set
			{
				this._EventAggregator = value;
			}
		}
	}
}

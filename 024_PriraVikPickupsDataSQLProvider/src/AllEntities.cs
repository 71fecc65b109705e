/*
 * Defines the stored pickup row and the Entity Framework context that exposes it, plus a
 * background writer that saves pickup events to the database. HandlePickupWriteback subscribes to
 * create, delete, batch-save and exit events; the handlers only enqueue the payload. One worker
 * thread drains that shared queue, dispatches each item by its runtime type and reports failures
 * through DisplayErrorEvent and the logger. The exit flag ends the worker only once the queue is
 * empty. DistinctBy is a small LINQ helper that keeps the first element seen for each key.
 */
using PriraVik.BusinessObjects.Pickup;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Security;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Database.BaseDBContext;
using PriraVik.Pickups.Data.SQLProvider.Entities;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Common;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Threading;

namespace PriraVik.Pickups.Data.SQLProvider
{
	/// <summary>
	/// Base for rows that carry an optional owning user and group; both keys start as null, meaning
	/// no owner.
	/// </summary>
	public abstract class BaseSecuredItem
	{
		public BaseSecuredItem()
		{
			UserID = null;
			GroupID = null;
		}


		public Nullable<int> UserID { get; set; }
		public Nullable<int> GroupID { get; set; }

		/// <summary>
		/// The ForeignKey attributes tie each navigation property to the nullable key named in it,
		/// so a null key leaves the relation empty.
		/// </summary>
		[ForeignKey("UserID")]
		public virtual User UserRelation { get; set; }

		[ForeignKey("GroupID")]
		public virtual Group GroupRelation { get; set; }
	}

	/// <summary>
	/// One stored pickup. Its mapped columns come from the attributed properties below; NotMapped
	/// properties live only in memory.
	/// </summary>
	public class PickupItem : BaseSecuredItem
	{
		/// <summary>
		/// Defaults every text field to an empty string rather than null, so a fresh item can be
		/// read without null checks. It stamps insert time, process time and pickup date from the
		/// local clock.
		/// </summary>
		public PickupItem()
		{
			this.InsertDate = DateTime.Now;
			this.MeterNumber = "";
			this.AccountNumber = "";
			this.ConfirmationCode = "";
			this.Location = "";
			this.ContactName = "";
			this.CompanyName = "";
			this.PhoneNumber = "";
			this.Street = "";
			this.City = "";
			this.State = "";
			this.PostalCode = "";
			this.CountryCode = "";
			this.DestinationCountryCode = "";
			this.DestinationPostalCode = "";
			this.PackageLocation = "";
			this.BuildingPart = "";
			this.BuildingPartDescription = "";
			this.ReadyTimestamp = "";
			this.CompanyCloseTime = "";
			// A new pickup counts one package of zero weight in "LBS" until the caller sets real
			// values.
			this.PackageCount = 1;
			this.WeightUnits = "LBS";
			this.WeightValue = 0;
			this.CarrierCode = "";
			// Stores the pickup date as text in month/day/year order, not as a DateTime.
			this.PickupDate = DateTime.Now.ToString("MM/dd/yyyy");
			this.Remarks = "";
			this.PickupTime = "";
			this.ProcessTime = DateTime.Now;
			this.User = "";

			UserID = null;
			GroupID = null;
		}
		[Key]
		[Required]
		public int ID { get; set; }

		[Required]
		public DateTime InsertDate { get; set; }
		public string ContactName { get; set; }
		public string CompanyName { get; set; }
		public string PhoneNumber { get; set; }
		public string Street { get; set; }
		public string City { get; set; }
		public string State { get; set; }
		public string PostalCode { get; set; }
		public string CountryCode { get; set; }

		/// <summary>
		/// The destination fields are NotMapped, so values set here are never written to or read
		/// from the table.
		/// </summary>
		[NotMapped]
		public string DestinationCountryCode { get; set; }

		[NotMapped]
		public string DestinationPostalCode { get; set; }

		[Required]
		public DateTime ProcessTime { get; set; }
		public string PackageLocation { get; set; }
		public string PickupDate { get; set; }
		public string PickupTime { get; set; }

		[MaxLength(40)]
		public string PickupID { get; set; }
		public string BuildingPart { get; set; }
		public string BuildingPartDescription { get; set; }
		public string ReadyTimestamp { get; set; }
		public string CompanyCloseTime { get; set; }
		public int PackageCount { get; set; }
		public string WeightUnits { get; set; }
		public decimal WeightValue { get; set; }
		public string CarrierCode { get; set; }
		public string Remarks { get; set; }
		public string ConfirmationCode { get; set; }
		public string Location { get; set; }

		/// <summary>
		/// User is required and capped at 150 characters, so saving with a null or longer name
		/// fails validation.
		/// </summary>
		[Required()]
		[MaxLength(150)]
		public string User { get; set; }
		public Nullable<int> UserID { get; set; }
		public Nullable<int> GroupID { get; set; }

		[ForeignKey("UserID")]
		public virtual User UserRelation { get; set; }
		[ForeignKey("GroupID")]
		public virtual Group GroupRelation { get; set; }

		[MaxLength(70)]
		public string AccountNumber { get; set; }
		[MaxLength(70)]
		public string MeterNumber { get; set; }

		/// <summary>
		/// Null, or any negative value, marks the row as unencrypted; zero and above mark it as
		/// encrypted.
		/// </summary>
		public Nullable<int> InjectionIndex { get; set; }


		public Boolean Encrypted
		{
			get
			{
				if (InjectionIndex.HasValue && InjectionIndex.Value > -1)
					return true;

				return false;
			}
		}
	}
	/// <summary>
	/// Key-based de-duplication for sequences. Order is kept, and for repeated keys the first
	/// occurrence wins.
	/// </summary>
	static class MoreEnumerable
	{
		/// <summary>
		/// Returns distinct elements from a sequence by using the default equality comparer to compare values.
		/// </summary>
		/// <typeparam name="TSource">Source type.</typeparam>
		/// <typeparam name="TKey">Key type</typeparam>
		/// <param name="source">The sequence to remove duplicate elements from.</param>
		/// <param name="keySelector">Key selector used for comparation.</param>
		/// <returns>An IEnumerable that contains distinct elements from the source sequence.</returns>
		/// <exception cref="ArgumentNullException">Null <paramref name="source"/> or <paramref name="keySelector"/>.</exception>
		public static IEnumerable<TSource> DistinctBy<TSource, TKey>(this IEnumerable<TSource> source, Func<TSource, TKey> keySelector)
		{
			// Passing a null comparer makes the HashSet fall back to the default equality comparer
			// for TKey.
			return DistinctBy(source, keySelector, null);
		}

		/// <summary>
		/// Returns distinct elements from a sequence by using a specified <see cref="IEqualityComparer{T}"/> to compare values.
		/// </summary>
		/// <typeparam name="TSource">Source type.</typeparam>
		/// <typeparam name="TKey">Key type</typeparam>
		/// <param name="source">The sequence to remove duplicate elements from.</param>
		/// <param name="keySelector">Key selector used for comparation.</param>
		/// <param name="comparer">An <see cref="IEqualityComparer{T}"/> to compare values.</param>
		/// <returns>An IEnumerable that contains distinct elements from the source sequence.</returns>
		/// <exception cref="ArgumentNullException">Null <paramref name="source"/> or <paramref name="keySelector"/>.</exception>
		public static IEnumerable<TSource> DistinctBy<TSource, TKey>(this IEnumerable<TSource> source, Func<TSource, TKey> keySelector, IEqualityComparer<TKey> comparer)
		{
			// The argument checks sit outside the iterator method, so a null argument throws at
			// the call rather than later, on first enumeration.
			if (source == null)
				throw new ArgumentNullException("source");
			if (keySelector == null)
				throw new ArgumentNullException("keySelector");
			return DistinctByImpl(source, keySelector, comparer);
		}

		/// <summary>
		/// Runs lazily, one element per MoveNext. With keys a, b, a it yields the first two
		/// elements and skips the third, because Add returns false for a key already in the set.
		/// </summary>
		private static IEnumerable<TSource> DistinctByImpl<TSource, TKey>(IEnumerable<TSource> source, Func<TSource, TKey> keySelector, IEqualityComparer<TKey> comparer)
		{
			var knownKeys = new HashSet<TKey>(comparer);
			foreach (var element in source)
			{
				if (knownKeys.Add(keySelector(element)))
					yield return element;
			}
		}
	}
	/// <summary>
	/// The context over the Pickups and PickupBatchErrors tables. The connection comes from the
	/// caller or from the stored database settings.
	/// </summary>
	public class AllEntities : BaseContext<AllEntities>
	{
		public DbSet<PickupItem> Pickups { get; set; }
		public DbSet<PickupBatchError> PickupBatchErrors { get; set; }

		public AllEntities(DbConnection con)
			: base(con, true)
		{
		}
		public AllEntities()
			: base(Connection, true)
		{
		}

		/// <summary>
		/// Builds a connection from the saved settings: it loads them, looks up the ADO.NET
		/// provider factory by its invariant name, then creates a connection and sets its string.
		/// The connection is not opened here.
		/// </summary>
		private static DbConnection Connection
		{
			get
			{
				try
				{
					DatabaseConnection db = new DatabaseConnection();
					db.Load();
					DbProviderFactory prov = DbProviderFactories.GetFactory(db.Provider);

					DbConnection con = prov.CreateConnection();
					con.ConnectionString = db.ConnectionString;

					return con;
				}
				catch (Exception)
				{

				}

				// Any failure while loading settings or finding the provider ends here, so the
				// parameterless constructor passes a null connection to the base context.
				return null;
			}
		}
	}

	/// <summary>
	/// Persists pickup results off the event publisher's thread. Event handlers only enqueue, and
	/// all database work runs on the single worker thread started in the constructor.
	/// </summary>
	public class HandlePickupWriteback : IHandlePickupWriteback
	{
		private IEventAggregator _eventaggregator;
		private IUnityContainer _container;
		private ILogger _logger;
		private Thread _Thread;
		/// <summary>
		/// Shared between the publishers that enqueue and the worker that dequeues. It holds
		/// create, delete and batch payloads mixed together as object.
		/// </summary>
		ConcurrentQueue<Object> _WriteBackItems;

		/// <summary>
		/// Clearing the flag from the finalizer lets the worker stop after it drains the queue.
		/// </summary>
		~HandlePickupWriteback()
		{
			_contineWriteBack = false;
		}

		/// <summary>
		/// Stays true until an exit notification or finalization. The worker loop reads it,
		/// alongside the queue count, to decide when to stop.
		/// </summary>
		private bool _contineWriteBack = true;

		/// <summary>
		/// The subscriptions are made before the worker starts, and every handler only enqueues.
		/// Event delivery therefore never waits on the database.
		/// </summary>
		public HandlePickupWriteback(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger)
		{
			_WriteBackItems = new ConcurrentQueue<Object>();
			_eventaggregator = eventaggregator;
			_container = container;
			_logger = logger;

			_WriteBackItems = new ConcurrentQueue<Object>();

			_eventaggregator.GetEvent<PriraVik.BusinessObjects.Pickup.Events.AfterCreatePickupEvent>().Subscribe(QueuePickupWriteback);

			_eventaggregator.GetEvent<PriraVik.BusinessObjects.Pickup.Events.DeletePickupFromDatabaseEvent>().Subscribe(QueuePickupDelete);

			_eventaggregator.GetEvent<PriraVik.Client.Infrastructure.Events.ExitApplicationNotification>().Subscribe(Exit);

			_eventaggregator.GetEvent<PriraVik.BusinessObjects.Pickup.Events.SaveBatchPickupEvent>().Subscribe(SaveBatch);

			// A dedicated thread runs WriteBackData for the lifetime of this object. It is the
			// only consumer of the queue.
			_Thread = new Thread(() =>
											{
												WriteBackData();
											});
			_Thread.Start();

		}

		/// <summary>
		/// Enqueues every batch row. The worker later keeps only rows whose reply is missing or
		/// marked as an error.
		/// </summary>
		private void SaveBatch(BusinessObjects.Pickup.Events.SaveBatchPickupPayload b)
		{
			_WriteBackItems.Enqueue(b);
		}

		/// <summary>
		/// Stops the worker from waiting for new work. Items already queued are still written
		/// before the loop ends.
		/// </summary>
		private void Exit(string s)
		{
			_contineWriteBack = false;
		}

		/// <summary>
		/// Records one failed batch row through the batch error provider. The error text is the
		/// first notification message if there is one, otherwise the reply message. Any problem
		/// becomes a Database Error display event instead of an exception.
		/// </summary>
		private void WriteBackBatchError(BusinessObjects.Pickup.Events.SaveBatchPickupPayload p)
		{
			if (p != null)
			{
				String error = "";

				try
				{
					// Resolution sits inside the try, so a container failure is turned into the
					// displayed error text.
					var provider = _container.Resolve<BusinessObjects.Pickup.DataProviders.IBatchErrorsProvider>();

					if (provider == null)
					{
						error = "The batch error database provider is missing from the framework.  Please verify that database provider is installed on the system.";
					}
					else
					{

						BusinessObjects.Pickup.BatchErrorItem error1 = new BatchErrorItem();
						error1.Address1 = p.Pickup.Street1;
						error1.Address2 = p.Pickup.Street2;
						error1.City = p.Pickup.City;
						error1.State = p.Pickup.State;
						error1.Zip = p.Pickup.PostalCode;
						error1.Country = p.Pickup.CountryCode;
						error1.Company = p.Pickup.CompanyName;
						error1.Contact = p.Pickup.ContactName;
						error1.Error = p.Reply.Notifications.Count > 0 ? p.Reply.Notifications[0].Message : p.Reply.Message;
						error1.BatchID = p.BatchJobID;
						error1.BatchTypeID = p.BatchTypeID;
						error1.InsertDate = DateTime.Now;

						// RecordIndex is set only when the payload has a row index; otherwise it
						// keeps its default.
						if (p.RowIndex != null)
							error1.RecordIndex = p.RowIndex.Value;


						error1.PickupDate = p.Pickup.PickupDate;
						error1.PickupTime = p.Pickup.ReadyTimestamp.ToString();

						error1.Pickup = p.Pickup;

						int outid = provider.Insert(error1, null, null);
					}
				}
				catch (Exception e)
				{
					// The displayed detail combines the exception message, the inner exception
					// message and the stack trace.
					error += "\nDatabase Insert Error: " + e.Message.ToString();
					if (e.InnerException != null)
						error += e.InnerException.Message + "\n";

					error += e.StackTrace + "\n";
				}

				if (error != "")
				{
					DisplayErrorPayload m = new DisplayErrorPayload
					{
						ErrorTitle = "Database Error"
			,
						DisplayDetail = true,
						Message = error,
						Method = "WritebackBatchError",
						ModuleName = "PriraVik.Pickup.Data.SQLProvider"
					};

					_eventaggregator.GetEvent<DisplayErrorEvent>().Publish(m);
				}
			}

		}

		/// <summary>
		/// The worker loop. It dequeues one item per pass, dispatches by type, and polls every 100
		/// ms while the queue is empty.
		/// </summary>
		private void WriteBackData()
		{
			// The loop continues while the flag is set or items remain, so pending writes finish
			// after exit is requested.
			while (_contineWriteBack || _WriteBackItems.Count > 0)
			{
				try
				{
					if (_WriteBackItems.Count > 0)
					{
						object pdata = null;
						// TryDequeue can still fail after a nonzero count; a failed attempt simply
						// moves on to the next pass.
						if (_WriteBackItems.TryDequeue(out pdata) == true)
						{
							if (pdata is PriraVik.BusinessObjects.Pickup.Events.AfterCreatePickupEventPayload)
							{
								PriraVik.BusinessObjects.Pickup.Events.AfterCreatePickupEventPayload r = pdata as PriraVik.BusinessObjects.Pickup.Events.AfterCreatePickupEventPayload;
								PickupWriteback(r);
							}
							else if (pdata is PriraVik.BusinessObjects.Pickup.Events.DeletetPickupArgs)
							{
								PickupDelete(pdata as PriraVik.BusinessObjects.Pickup.Events.DeletetPickupArgs);
							}
							else if (pdata is PriraVik.BusinessObjects.Pickup.Events.SaveBatchPickupPayload)
							{
								PriraVik.BusinessObjects.Pickup.Events.SaveBatchPickupPayload r = pdata as PriraVik.BusinessObjects.Pickup.Events.SaveBatchPickupPayload;
								// A booked row is stored as a pickup by the batch; only a failed one is a batch error.
								if (r.Reply == null || r.Reply.Error) WriteBackBatchError(r);
							}
							else
							{
								// An unrecognised payload type is logged as a warning and dropped;
								// it is not re-queued.
								String g = "Can not log item: " + pdata.GetType()?.ToString() + " because write back is not supported.  HandlePickupWriteBack.cs";
								LogItem(g,
										Priority.High,
										TraceEventType.Warning,
										500);

							}
						}
					}
					else
					{
						// Short sleep so an empty queue does not spin the CPU while waiting for
						// events.
						Thread.Sleep(100);
					}
				}
				catch (Exception e)
				{
					// One item's failure is logged and displayed, and the loop continues with the
					// next item rather than ending the worker.
					String error = "";
					GetException(e, ref error);

					string errorlog = "Pickup writeback failure:" + e.Message.ToString();
					LogItem(errorlog,
								 Priority.High,
								 TraceEventType.Warning,
								 500);

					_eventaggregator.GetEvent<DisplayErrorEvent>().Publish(
									new DisplayErrorPayload
									{
										DisplayDetail = true,
										ErrorTitle = "Pickup Write Back Failure",
										Message = "Pickup writeback failure \n" + error,
										Method = "HandlePickupWriteback.WriteBackData",
										ModuleName = "Pickups SQL Data Provider"
									});

				}
			}
		}

		/// <summary>
		/// Appends each message down the inner-exception chain, one per line. An outer "A" wrapping
		/// an inner "B" yields "A\nB\n".
		/// </summary>
		private void GetException(Exception e, ref String m)
		{
			if (e != null)
			{
				m += e.Message + "\n";
				if (e.InnerException != null)
					GetException(e.InnerException, ref m);
			}
		}

		/// <summary>
		/// With no logger injected, logging is treated as disabled.
		/// </summary>
		private Boolean loggingEnabled
		{
			get
			{
				if (_logger == null)
					return false;
				else
					return _logger.LoggingEnabled();
			}
		}

		/// <summary>
		/// Writes under the module name "Pickups SQL Data Provider". When the logger is missing or
		/// disabled, nothing is written.
		/// </summary>
		private void LogItem(String message,
				 Priority p = Priority.Highest,
				 TraceEventType e = TraceEventType.Information,
				 int id = 1)
		{
			if (loggingEnabled)
			{
				_logger.Log(message,
								"Pickups SQL Data Provider",
								p,
								id,
								e);
			}
		}

		/// <summary>
		/// Null payloads are ignored here, so the worker never receives a null create item.
		/// </summary>
		private void QueuePickupWriteback(PriraVik.BusinessObjects.Pickup.Events.AfterCreatePickupEventPayload writebackData)
		{
			if (writebackData != null)
			{
				_WriteBackItems.Enqueue(writebackData);
			}
		}

		private void QueuePickupDelete(BusinessObjects.Pickup.Events.DeletetPickupArgs args)
		{
			if (_WriteBackItems != null)
			{
				_WriteBackItems.Enqueue(args);
			}
		}

		/// <summary>
		/// Copies a created pickup and its reply into a write-back record tagged with the current
		/// user and group, then inserts it. Success publishes the confirmation code; failure
		/// publishes a Database Error display event.
		/// </summary>
		public void PickupWriteback(BusinessObjects.Pickup.Events.AfterCreatePickupEventPayload writebackData)
		{
			String error = "";

			// This resolve is outside the try below, so an exception from the container reaches
			// WriteBackData's catch instead.
			var provider = _container.Resolve<BusinessObjects.Pickup.DataProviders.IPickupProvider>();

			if (provider == null)
			{
				error = "The pickup database provider is missing from the framework.  Please verify that database provider is installed on the system.";
			}
			else
			{
				var user = _container.Resolve<PriraVik.Client.Infrastructure.Authentication.IUser>();
				try
				{
					BusinessObjects.Pickup.PickupWriteBackInformation item = new BusinessObjects.Pickup.PickupWriteBackInformation();

					item.ID = writebackData.Pickup.IntegrationID;

					item.Company = writebackData.Pickup.CompanyName;

					item.Contact = writebackData.Pickup.ContactName;

					item.Address1 = writebackData.Pickup.Street1;

					item.City = writebackData.Pickup.City;

					item.State = writebackData.Pickup.State;

					item.Zip = writebackData.Pickup.PostalCode;

					item.Country = writebackData.Pickup.CountryCode;

					item.DestinationZip = writebackData.Pickup.DestinationPostalCode;

					item.DestinationCountry = writebackData.Pickup.DestinationCountryCode;

					item.PhoneNumber = writebackData.Pickup.PhoneNumber;

					item.Location = writebackData.Reply.Location;

					item.BuildingPart = writebackData.Pickup.BuildingPart.ToString();

					item.BuildingPartDescription = writebackData.Pickup.BuildingPartDescription;

					item.ReadyTimestamp = writebackData.Pickup.ReadyTimestamp.ToString();

					item.PickupDate = writebackData.Pickup.PickupDate;

					item.CompanyCloseTime = writebackData.Pickup.CompanyCloseTime.ToString();

					if (writebackData.Pickup.Location != null)
					{
						item.PackageLocation = writebackData.Pickup.Location.ToString();
					}

					item.ConfirmationCode = writebackData.Reply.PickupConfirmationNumber;

					item.AccountNumber = writebackData.Pickup.AccountNumber;
					item.MeterNumber = writebackData.Pickup.MeterNumber;
					item.CarrierCodeType = writebackData.Pickup.CarrierCode;

					// A user without a parent group leaves GroupID at its default, so the row is
					// saved without a group.
					if (user.ParentGroup != null)
					{
						item.GroupID = user.ParentGroup.GroupId;
					}

					item.UserID = user.UserId;
					item.User = user.UserName;

					item.ProcessTime = DateTime.Now;

					item.PickupDate = writebackData.Pickup.PickupDate;

					// Kilograms are stored as "KG", and any other unit is stored as "LB".
					item.WeightUnits = writebackData.Pickup.TotalWeight.Units == WeightUnits.KG ? "KG" : "LB";

					item.WeightValue = Convert.ToDecimal(writebackData.Pickup.TotalWeight.Value);

					item.Remarks = writebackData.Pickup.Remarks;

					BusinessObjects.DatabaseStatus stat = provider.Insert(item, item.UserID, item.GroupID);

					// A false status adds the provider's message to the error text, and the
					// completion event is not published.
					if (stat.Status == false)
					{
						error += "\n" + stat.Message;
					}
					else
					{
						_eventaggregator.GetEvent<BusinessObjects.Pickup.Events.AfterPickupWriteBackCompleteEvent>().Publish(item.ConfirmationCode);
					}
				}
				catch (Exception e)
				{
					error += "\nDatabase Insert Error: " + e.Message.ToString();
					if (e.InnerException != null)
						error += e.InnerException.Message + "\n";

					error += e.StackTrace + "\n";
				}

			}
			if (error != "")
			{
				DisplayErrorPayload m = new DisplayErrorPayload
				{
					ErrorTitle = "Database Error"
		,
					DisplayDetail = true,
					Message = error,
					Method = "PickupWriteback",
					ModuleName = "PriraVik.Pickup.Data.SQLProvider"
				};

				_eventaggregator.GetEvent<DisplayErrorEvent>().Publish(m);
			}
		}

		/// <summary>
		/// Deletes the stored pickup identified by confirmation code and location. It publishes the
		/// completion event with the same args only on success, and shows a Database Error
		/// otherwise.
		/// </summary>
		public void PickupDelete(BusinessObjects.Pickup.Events.DeletetPickupArgs args)
		{
			String error = "";

			var provider = _container.Resolve<BusinessObjects.Pickup.DataProviders.IPickupProvider>();

			if (provider == null)
			{
				error = "The pickup database provider is missing from the framework.  Please verify that database provider is installed on the system.";
			}
			else
			{
				BusinessObjects.DatabaseStatus status = provider.Delete(args.ConfirmationCode, args.Location);
				if (status.Status == false)
				{
					error += "\n" + status.Message;
				}
				else
				{
					_eventaggregator.GetEvent<BusinessObjects.Pickup.Events.DeletePickupFromDatabaseCompleted>().Publish(args);
				}

				if (status.Status == false)
				{
					error += "\nOpen Pickup Database: " + status.Message;
				}

				if (error != "")
				{
					DisplayErrorPayload m = new DisplayErrorPayload
					{
						ErrorTitle = "Database Error"
		,
						DisplayDetail = true,
						Message = error,
						Method = "PickupDelete",
						ModuleName = "PriraVik.Pickup.Data.SQLProvider"
					};

					_eventaggregator.GetEvent<DisplayErrorEvent>().Publish(m);
				}
			}
		}
	}
}

/*
 * Saves, finds and deletes shipments in a hold file through an IHoldFileProvider resolved from the
 * container on each call. Each operation reads the current IUser from the container and, only when
 * that user is authenticated, scopes the work to its user ID and parent group ID; otherwise those
 * stay null or empty. Provider failures are rewrapped in exceptions whose messages name the
 * operation, and lookups that match nothing throw rather than return an empty list.
 * RetrieveAndDelete builds on Retrieve, then deletes each returned record by its database ID.
 */
using PriraVik.BusinessObjects.Shipping.DataProviders;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Authentication;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.BusinessObjects;

namespace PriraVik.Desktop.Link.CSharpActions.Shipping
{
	public class HoldFile
	{
		IEventAggregator _EventAggregator;
		IUnityContainer _Container;
		ILogger _Logger;

		public HoldFile(IEventAggregator eventaggregator,
			IUnityContainer container,
			ILogger logger
		)
		{
			_EventAggregator = eventaggregator;
			_Container = container;
			_Logger = logger;
		}


		/// <summary>
		/// Stamps the shipment with the authenticated user's ID, name and group before inserting
		/// it; an absent or unauthenticated user leaves whatever IDs the shipment already carries.
		/// A false Status from the provider and a thrown exception both end as an exception, the
		/// first carrying the provider's message and no inner exception.
		/// </summary>
		public void Save(Shipment s)
		{
			String errorMsg = "";
			var provider = _Container.Resolve<IHoldFileProvider>();

			var user = _Container.Resolve<IUser>();
			if (user != null)
			{
				if (user.IsAuthenticated)
				{
					s.UserID = user.UserId;
					s.UserName = user.UserName;
					if (user.ParentGroup != null)
						s.GroupID = user.ParentGroup.GroupId;
				}
			}


			try
			{
				var result = provider.Insert(s, s.UserID, s.GroupID);
				if (!result.Status)
					errorMsg = result.Message;
			}
			catch (Exception ex)
			{
				throw new Exception("Error saving shipment to hold file: " + ex.Message, ex);
			}

			if (errorMsg.Length > 0)
			{
				throw new Exception("Error saving shipment to hold file: " + errorMsg, null);
			}
		}

		/// <summary>
		/// Deletes active hold-file records for the current user and group in one provider call;
		/// with no authenticated user, both IDs are passed as null.
		/// </summary>
		public void PurgeHoldFile()
		{
			var provider = _Container.Resolve<IHoldFileProvider>();
			var user = _Container.Resolve<IUser>();

			int? userID = null;
			List<int> groupIDs = new List<int>();
			int? groupID = null;
			Boolean active = true;

			if (user != null)
			{
				if (user.IsAuthenticated)
				{
					userID = user.UserId;
					if (user.ParentGroup != null && user.ParentGroup.GroupId != null)
					{
						groupID = user.ParentGroup.GroupId;
					}
				}
			}

			provider.Delete(userID, groupID, active);
		}

		/// <summary>
		/// Deletes a single record by its database ID, with no user or group scoping.
		/// </summary>
		public void DeleteItem(int id)
		{
			var provider = _Container.Resolve<IHoldFileProvider>();
			provider.Delete(id);
		}

		/// <summary>
		/// Finds active records matching the criteria for the user and group, then deletes each one
		/// that has a database ID. An empty match throws inside the try, so the caller sees it
		/// wrapped as "Error deleting shipment to hold file: Unable to find the hold file item".
		/// </summary>
		public void DeleteItem(List<ShipmentSearchCriteria> searchParameters)
		{
			var provider = _Container.Resolve<IHoldFileProvider>();
			var user = _Container.Resolve<IUser>();

			int? userID = null;
			List<int> groupIDs = new List<int>();
			Boolean active = true;

			if (user != null)
			{
				if (user.IsAuthenticated)
				{
					userID = user.UserId;
					if (user.ParentGroup != null && user.ParentGroup.GroupId != null)
					{
						groupIDs.Add((int)user.ParentGroup.GroupId);
					}
				}
			}

			try
			{
				var files = provider.Get(searchParameters, userID, groupIDs, active);
				if (files.Count == 0)
					throw new Exception("Unable to find the hold file item");
				foreach (var f in files)
				{
					if (f.DatabaseID != null)
					{
						provider.Delete((int)f.DatabaseID);
					}
				}
				return;
			}
			catch (Exception ex)
			{
				throw new Exception("Error deleting shipment to hold file: " + ex.Message , ex);
			}
			throw new Exception("Shipment(s) was not found");
		}

		public List<HoldFileShipment> Retrieve(List<ShipmentSearchCriteria> searchParameters)
		{
			List<HoldFileShipment> list = new List<HoldFileShipment>();
			var provider = _Container.Resolve<IHoldFileProvider>();
			var user = _Container.Resolve<IUser>();

			int? userID = null;
			List<int> groupIDs = new List<int>();
			Boolean active = true;

			if (user != null)
			{
				if (user.IsAuthenticated)
				{
					userID = user.UserId;
					if (user.ParentGroup != null && user.ParentGroup.GroupId != null)
					{
						groupIDs.Add((int)user.ParentGroup.GroupId);
					}
				}
			}

			try
			{
				var files = provider.Get(searchParameters, userID, groupIDs, active);
				if(files.Count == 0)
					throw new Exception("Unable to find the hold file item");
				foreach (var f in files)
				{
					if (f.DatabaseID != null)
					{
						// The search results lack the full shipment, so each is fetched again by
						// database ID and its Shipment copied over before it is added; results
						// without an ID are left out of the list.
						HoldFileShipment temp = provider.Get((int)f.DatabaseID);
						f.Shipment = temp.Shipment;
						list.Add(f);
					}
				}
				return list;
			}
			catch (Exception ex)
			{
				throw new Exception("Error finding shipment to hold file: " + ex.Message, ex);
			}
		}

		public List<HoldFileShipment> RetrieveAndDelete(List<ShipmentSearchCriteria> searchParameters)
		{
			List<HoldFileShipment> list = new List<HoldFileShipment>();
			var provider = _Container.Resolve<IHoldFileProvider>();
			// Retrieve throws when nothing matches, so in that case nothing is deleted and the
			// exception reaches the caller.
			list = Retrieve(searchParameters);
			foreach (var s in list)
				if (s.DatabaseID != null)
					provider.Delete((int)s.DatabaseID);

			return list;
		}

	}
}

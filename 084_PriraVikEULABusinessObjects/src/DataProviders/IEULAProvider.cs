/*
 * Declares the storage operations for accepted-agreement records: reading, inserting, updating,
 * importing and several kinds of delete. It also asks which module version a machine accepted for
 * an agreement group.
 */
using System;
using System.Collections.Generic;
using PriraVik.Client.Infrastructure;

namespace PriraVik.EULA.BusinessObjects.DataProviders
{
	public interface IEULAProvider
	{
		/// <summary>
		/// Looks up by machine name together with group ID, not by a single agreement ID.
		/// </summary>
		ModuleVersion AcceptedVersion(String machineName, String eulaGroupID);
		void Delete(int id);
		void DeleteAll();
		void DeleteEULA(String eulaUniqueID);
		void DeleteEULAGroup(String eulaGroup);
		void DeleteMachine(String machineName);
		AcceptedEULA Get(int id);
		List<AcceptedEULA> Get(String MachineName);
		void Import(object a, int? user, int? group);
		int Insert(AcceptedEULA a);
		void PurgeSource(int? user, int? group, Object AdditionalDataSourceType);
		void Update(AcceptedEULA a);
	}
}

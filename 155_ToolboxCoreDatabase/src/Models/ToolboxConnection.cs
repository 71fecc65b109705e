/*
 * Empty serializable type; its public parameterless constructor lets XmlSerializer create and
 * write it.
 */
using System;

namespace ToolboxCoreDatabase.Models
{
	[Serializable]
	public class ToolboxConnection
	{
		public ToolboxConnection()
		{
		}
	}
}

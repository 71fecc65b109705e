/*
 * Returns the NewInstallSettings folder under the client settings path, creating it on first
 * access so callers can write files into it directly.
 */
using System.IO;

namespace PriraVik.Desktop.NewInstallWizard.Models
{
	public static class Path
	{
		public static string NewInstallSettingsFolder
		{
			get
			{
				string path = PriraVik.Client.Infrastructure.Paths.SettingsPath;
				path += @"\NewInstallSettings\";
				if (!Directory.Exists(path)) Directory.CreateDirectory(path);
				return path;
			}
		}
	}
}

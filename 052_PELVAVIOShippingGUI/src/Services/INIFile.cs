/*
 * Wraps the Win32 private-profile calls so that one INI file, whose path is fixed at construction,
 * can be read and written by section and key.
 */
using System.Text;
using System.Runtime.InteropServices;

namespace PELVAVIO.Shipping.GUI.Services
{
	public class INIFile
	{
		public string path;

		[DllImport("kernel32", EntryPoint = "WritePrivateProfileString")]
		private static extern long WritePrivateProfileString(string Section, string Key, string Value, string FilePath);

		[DllImport("kernel32", EntryPoint = "GetPrivateProfileString")]
		private static extern int GetPrivateProfileString(string Section, string Key, string Default, StringBuilder RetVal, int Size, string FilePath);

		public INIFile(string INIPath)
		{
			path = INIPath;
		}

		public void IniWriteValue(string Section, string Key, string Value)
		{
			WritePrivateProfileString(Section, Key, Value, this.path);
		}

		public string IniReadValue(string Section, string Key)
		{
			StringBuilder temp = new StringBuilder(255);
			// A missing key yields the empty default. The 255-character buffer holds at most 254
			// characters plus the terminator, so a longer value comes back cut short.
			int i = GetPrivateProfileString(Section, Key, "", temp, 255, this.path);
			return temp.ToString();
		}
	}
}

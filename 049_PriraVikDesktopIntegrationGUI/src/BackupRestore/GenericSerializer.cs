/*
 * Saves an object to an XML file with XmlSerializer and reads one back.
 */
using System;
using System.Xml.Serialization;
using System.IO;

namespace PriraVik.Desktop.Integration.GUI.BackupRestore
{
	public static class GenericSerializer
	{
		/// <summary>
		/// Any existing file is deleted and replaced; the serializer uses the object's runtime
		/// type, not its declared type.
		/// </summary>
		public static void Serialize(object myObject, string fileName)
		{
			if (File.Exists(fileName))
			{
				File.Delete(fileName);
			}

			using (StreamWriter streamWriter = new StreamWriter(fileName))
			{
				XmlSerializer xmlSerializer = new XmlSerializer(myObject.GetType());
				xmlSerializer.Serialize(streamWriter, myObject);
			}
		}



		/// <summary>
		/// Throws when the file does not exist, rather than returning default(T).
		/// </summary>
		public static T Deserialize<T>(string fileName)
		{

			T returnItem = default(T);

			if (File.Exists(fileName))
				using (StreamReader streamReader = new StreamReader(fileName))
				{
					XmlSerializer xmlSerializer = new XmlSerializer(typeof(T));
					returnItem = (T)xmlSerializer.Deserialize(streamReader);
				}
			else
			{
				throw new Exception("File `" + fileName + "` does not exist or is locked.");
			}

			return returnItem;
		}
	}
}

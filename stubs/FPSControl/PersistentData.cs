// Stand-in for the FPSControl asset's saved data (an outside asset, not served): each record is
// an XML file at Application.persistentDataPath/CLASS/DATA.xml.
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

namespace FPSControl.Data
{
	public static class PersistentData
	{
		static string PathOf(string className, string dataName) => Path.Combine(Application.persistentDataPath, className, dataName + ".xml");

		public static bool Exists<T>(string className, string dataName) => File.Exists(PathOf(className, dataName));

		public static T Read<T>(string className, string dataName)
		{
			using var stream = File.OpenRead(PathOf(className, dataName));
			return (T)new XmlSerializer(typeof(T)).Deserialize(stream);
		}

		/// <summary>An existing record is replaced only when overwrite is true.</summary>
		public static void Write<T>(string className, string dataName, T data, bool overwrite)
		{
			string path = PathOf(className, dataName);
			if (File.Exists(path) && !overwrite)
				return;
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			using var stream = File.Create(path);
			new XmlSerializer(typeof(T)).Serialize(stream, data);
		}
	}
}

// Stand-in for the property store of the Core framework that NCvs is built on.
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Xml;

namespace Core.Properties
{
	public interface IProperties
	{
		object GetProperty(string key);
		T GetProperty<T>(string key, T defaultValue);
		void SetProperty(string key, object val);
	}

	public class DefaultProperties : IProperties
	{
		Hashtable properties = new Hashtable();

		public object GetProperty(string key)
		{
			return properties[key];
		}

		public T GetProperty<T>(string key, T defaultValue)
		{
			object val = properties[key];
			return val == null ? defaultValue : (T)val;
		}

		public void SetProperty(string key, object val)
		{
			properties[key] = val;
		}

		internal Hashtable Table {
			get { return properties; }
		}
	}

	/// <summary>
	/// The program's settings, kept between runs in GlobalProperties.xml in the NCvs folder of the
	/// user's application data, each value with its type. Every call reads the file anew and every
	/// SetProperty writes it. CoreProperties.UILanguage is "en" until it is set.
	/// </summary>
	public class GlobalProperties
	{
		static string FileName {
			get { return Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "NCvs"), "GlobalProperties.xml"); }
		}

		public static object GetProperty(string key)
		{
			return Load().GetProperty(key);
		}

		public static T GetProperty<T>(string key, T defaultValue)
		{
			return Load().GetProperty(key, defaultValue);
		}

		public static void SetProperty(string key, object val)
		{
			DefaultProperties properties = Load();
			properties.SetProperty(key, val);
			XmlDocument file = new XmlDocument();
			file.AppendChild(file.CreateElement("Properties"));
			foreach (DictionaryEntry entry in properties.Table) {
				XmlElement property = file.CreateElement("Property");
				property.SetAttribute("key", (string)entry.Key);
				property.SetAttribute("type", entry.Value.GetType().FullName + ", " + entry.Value.GetType().Assembly.GetName().Name);
				property.SetAttribute("value", Convert.ToString(entry.Value, CultureInfo.InvariantCulture));
				file.DocumentElement.AppendChild(property);
			}
			Directory.CreateDirectory(Path.GetDirectoryName(FileName));
			file.Save(FileName);
		}

		static DefaultProperties Load()
		{
			DefaultProperties properties = new DefaultProperties();
			properties.SetProperty("CoreProperties.UILanguage", "en");
			if (File.Exists(FileName)) {
				XmlDocument file = new XmlDocument();
				file.Load(FileName);
				foreach (XmlElement property in file.DocumentElement.SelectNodes("Property")) {
					Type type = Type.GetType(property.GetAttribute("type"), true);
					string val = property.GetAttribute("value");
					properties.SetProperty(property.GetAttribute("key"), type.IsEnum ? Enum.Parse(type, val) : Convert.ChangeType(val, type, CultureInfo.InvariantCulture));
				}
			}
			return properties;
		}
	}
}

using System;
using System.Collections;
using System.IO;
using System.Xml;

namespace NCvs.Logic
{
	/// <summary>
	/// A saved connection to a repository.
	/// </summary>
	public class CvsConnection
	{
		string cvsRepositoryString;
		string externalShell;
		string password;

		public CvsConnection(string cvsRepositoryString, string externalShell, string password)
		{
			this.cvsRepositoryString = cvsRepositoryString;
			this.externalShell = externalShell;
			this.password = password;
		}

		public string CvsRepositoryString {
			get { return cvsRepositoryString; }
		}

		public string ExternalShell {
			get { return externalShell; }
		}

		public string Password {
			get { return password; }
		}
	}

	/// <summary>
	/// The saved connections, read on each use from Connections.xml in the NCvs folder of the
	/// user's application data: one Connection element for each, with the attributes
	/// CvsRepositoryString, ExternalShell and Password.
	/// </summary>
	public class ConnectionEntry
	{
		public static CvsConnection[] Connections {
			get {
				string fileName = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "NCvs"), "Connections.xml");
				ArrayList connections = new ArrayList();
				if (File.Exists(fileName)) {
					XmlDocument file = new XmlDocument();
					file.Load(fileName);
					foreach (XmlElement connection in file.DocumentElement.SelectNodes("Connection"))
						connections.Add(new CvsConnection(connection.GetAttribute("CvsRepositoryString"), connection.GetAttribute("ExternalShell"), connection.GetAttribute("Password")));
				}
				return (CvsConnection[])connections.ToArray(typeof(CvsConnection));
			}
		}
	}
}

// Stand-in for the CVS library that NCvs uses: one line of a folder's CVS/Entries file.
using System;
using System.Collections;
using System.Globalization;
using System.IO;

namespace CVS.Misc
{
	/// <summary>
	/// A file line reads /name/revision/timestamp/options/tagdate, a folder line D/name////. A
	/// timestamp with a '+' marks a conflict, the time after it being the conflict's.
	/// </summary>
	public class Entry
	{
		string name;
		bool isDirectory;
		string revision = "";
		string date = "";
		string conflict;
		string options = "";
		string tag = "";
		DateTime timeStamp;

		/// <summary>
		/// The entries of the folder at path, or null when it has no CVS/Entries file.
		/// </summary>
		public static Entry[] RetrieveEntries(string path)
		{
			string file = path + Path.DirectorySeparatorChar + "CVS" + Path.DirectorySeparatorChar + "Entries";
			if (!File.Exists(file)) return null;
			ArrayList entries = new ArrayList();
			foreach (string line in File.ReadAllLines(file)) {
				string[] fields = line.Split('/');
				if (fields.Length >= 6) entries.Add(new Entry(fields));
			}
			return (Entry[])entries.ToArray(typeof(Entry));
		}

		Entry(string[] fields)
		{
			isDirectory = fields[0] == "D";
			name = fields[1];
			if (isDirectory) return;
			revision = fields[2];
			int plus = fields[3].IndexOf('+');
			date = plus < 0 ? fields[3] : fields[3].Substring(0, plus);
			if (plus >= 0) conflict = fields[3].Substring(plus + 1);
			DateTime.TryParseExact(date, "ddd MMM d HH:mm:ss yyyy", CultureInfo.InvariantCulture,
				DateTimeStyles.AllowInnerWhite | DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal, out timeStamp);
			options = fields[4];
			if (fields[5].StartsWith("T")) tag = fields[5].Substring(1);
		}

		public string Name {
			get { return name; }
		}

		public bool IsDirectory {
			get { return isDirectory; }
		}

		public bool IsBinaryFile {
			get { return options == "-kb"; }
		}

		public string Revision {
			get { return revision; }
		}

		public string Options {
			get { return options; }
		}

		public string Tag {
			get { return tag; }
		}

		public string Date {
			get { return date; }
		}

		/// <summary>
		/// Null unless the file has a conflict.
		/// </summary>
		public string Conflict {
			get { return conflict; }
		}

		/// <summary>
		/// The file's modification time in UTC, to the whole second, when it was last checked out
		/// or committed.
		/// </summary>
		public DateTime TimeStamp {
			get { return timeStamp; }
		}
	}
}

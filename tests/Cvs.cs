using System;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace Tests
{
	/// <summary>
	/// Repositories and working copies made with the cvs client, in new temporary folders. The
	/// settings of NCvs go to a temporary folder too.
	/// </summary>
	static class Cvs
	{
		static Cvs()
		{
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", NewFolder());
		}

		/// <summary>
		/// The folder of the settings of NCvs.
		/// </summary>
		public static string Settings {
			get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "NCvs"); }
		}

		public static string NewFolder()
		{
			string folder = Path.Combine(Path.GetTempPath(), "ncvs-" + Path.GetRandomFileName());
			Directory.CreateDirectory(folder);
			return folder;
		}

		/// <summary>
		/// A new repository that holds the module "module" with the given files, and a working
		/// copy of it; returns the working copy's folder. root is ":local:" and the repository.
		/// </summary>
		public static string CheckOut(out string root, params string[] files)
		{
			string folder = NewFolder();
			root = ":local:" + Path.Combine(folder, "repository");
			Run(folder, root, "init");
			string source = Path.Combine(folder, "source");
			foreach (string file in files) {
				Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(source, file)));
				File.WriteAllText(Path.Combine(source, file), file + "\n");
			}
			Run(source, root, "import", "-m", "start", "module", "vendor", "release");
			return CheckOut(root, folder, "copy");
		}

		public static string CheckOut(string root, string folder, string name)
		{
			Run(folder, root, "checkout", "-d", name, "module");
			return Path.Combine(folder, name);
		}

		/// <summary>
		/// Saves the one connection that NCvs knows of.
		/// </summary>
		public static void SaveConnection(string root)
		{
			Directory.CreateDirectory(Settings);
			File.WriteAllText(Path.Combine(Settings, "Connections.xml"), "<Connections><Connection CvsRepositoryString='" + root + "' ExternalShell='' Password='' /></Connections>");
		}

		public static string Run(string folder, string root, params string[] arguments)
		{
			ProcessStartInfo start = new ProcessStartInfo("cvs", "-d " + root + string.Concat(arguments.Select(a => " \"" + a + "\"")));
			start.WorkingDirectory = folder;
			start.UseShellExecute = false;
			start.RedirectStandardOutput = start.RedirectStandardError = true;
			using (Process cvs = Process.Start(start)) {
				string output = cvs.StandardOutput.ReadToEnd() + cvs.StandardError.ReadToEnd();
				cvs.WaitForExit();
				if (cvs.ExitCode != 0) throw new Exception("cvs " + start.Arguments + ": " + output);
				return output;
			}
		}
	}
}

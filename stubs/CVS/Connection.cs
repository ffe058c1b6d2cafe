// Stand-in for the CVS library that NCvs uses: instead of speaking the CVS protocol itself it
// hands each command on to the cvs client of the machine, run in the working folder with the
// connection's root (and, for an :ext: root, its external shell as CVS_RSH).
using System.Collections;
using System.Diagnostics;
using System.IO;

namespace CVS
{
	public delegate void MessageEventHandler(string message);

	public class CvsRoot
	{
		string root;

		public CvsRoot(string root)
		{
			this.root = root;
		}

		public override string ToString()
		{
			return root;
		}
	}

	public class WorkingDirectory
	{
		CvsRoot root;
		string localDirectory;
		string moduleName;

		public WorkingDirectory(CvsRoot root, string localDirectory, string moduleName)
		{
			this.root = root;
			this.localDirectory = localDirectory;
			this.moduleName = moduleName;
		}

		internal CvsRoot Root {
			get { return root; }
		}

		internal string LocalDirectory {
			get { return localDirectory; }
		}

		internal string ModuleName {
			get { return moduleName; }
		}

		/// <summary>
		/// The cvs client reads the folder's CVS/Entries itself when a command runs.
		/// </summary>
		public void ReadAllExistingEntries()
		{
		}

		/// <summary>
		/// The cvs client lists the folder's files itself when the import runs.
		/// </summary>
		public void CreateNewEntries()
		{
		}
	}

	public class CVSServerConnection
	{
		string shell;

		public event MessageEventHandler MessageEvent;

		/// <summary>
		/// The external shell for :ext: roots.
		/// </summary>
		public string Shell {
			get { return shell; }
			set { shell = value; }
		}

		/// <summary>
		/// The cvs client opens its own connection for each command that runs.
		/// </summary>
		public void Connect(WorkingDirectory directory, string password)
		{
		}

		public void Close()
		{
		}

		/// <summary>
		/// Runs the cvs client with the directory's root in its folder; every line it prints,
		/// output and errors alike, is raised as MessageEvent on the calling thread.
		/// </summary>
		internal void Run(WorkingDirectory directory, params string[] arguments)
		{
			string commandLine = "-d " + Quote(directory.Root.ToString());
			foreach (string argument in arguments) commandLine += " " + Quote(argument);
			ProcessStartInfo start = new ProcessStartInfo("cvs", commandLine);
			start.WorkingDirectory = directory.LocalDirectory.Replace('\\', Path.DirectorySeparatorChar);
			start.UseShellExecute = false;
			start.RedirectStandardOutput = start.RedirectStandardError = start.RedirectStandardInput = true;
			if (!string.IsNullOrEmpty(shell)) start.EnvironmentVariables["CVS_RSH"] = shell;
			ArrayList lines = new ArrayList();
			DataReceivedEventHandler received = delegate(object sender, DataReceivedEventArgs e) {
				if (e.Data != null) lock (lines) lines.Add(e.Data);
			};
			Process cvs = new Process();
			cvs.StartInfo = start;
			cvs.OutputDataReceived += received;
			cvs.ErrorDataReceived += received;
			cvs.Start();
			cvs.StandardInput.Close();
			cvs.BeginOutputReadLine();
			cvs.BeginErrorReadLine();
			cvs.WaitForExit();
			foreach (string line in lines)
				if (MessageEvent != null) MessageEvent(line);
		}

		static string Quote(string argument)
		{
			return "\"" + argument.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
		}
	}
}

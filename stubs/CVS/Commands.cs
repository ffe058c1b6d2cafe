// Stand-in for the CVS library that NCvs uses: the commands, each handed on to the cvs client.
namespace CVS.Commands
{
	public class UpdateCommand2
	{
		WorkingDirectory directory;

		public UpdateCommand2(WorkingDirectory directory)
		{
			this.directory = directory;
		}

		public void Execute(CVSServerConnection connection)
		{
			connection.Run(directory, "update");
		}
	}

	/// <summary>
	/// Commits every local edit of the working folder, with an empty log message.
	/// </summary>
	public class CommitCommand2
	{
		WorkingDirectory directory;

		public CommitCommand2(WorkingDirectory directory)
		{
			this.directory = directory;
		}

		public void Execute(CVSServerConnection connection)
		{
			connection.Run(directory, "commit", "-m", "");
		}
	}

	/// <summary>
	/// Imports the local folder as the working directory's module.
	/// </summary>
	public class ImportModuleCommand
	{
		WorkingDirectory directory;
		string logMessage;
		string vendorString;
		string releaseString;

		public ImportModuleCommand(WorkingDirectory directory, string logMessage)
		{
			this.directory = directory;
			this.logMessage = logMessage;
		}

		public string LogMessage {
			get { return logMessage; }
			set { logMessage = value; }
		}

		public string VendorString {
			get { return vendorString; }
			set { vendorString = value; }
		}

		public string ReleaseString {
			get { return releaseString; }
			set { releaseString = value; }
		}

		public void Execute(CVSServerConnection connection)
		{
			connection.Run(directory, "import", "-m", logMessage, directory.ModuleName, vendorString, releaseString);
		}
	}
}

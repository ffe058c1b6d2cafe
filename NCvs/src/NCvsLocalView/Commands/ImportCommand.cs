/*
 * Imports the folder selected in the owning tree as a new module. It seeds a property set with
 * defaults taken from the folder and runs the import wizard over that set. Only if the wizard ends
 * with OK does it read the edited values back. It then sends an import with the chosen tags and
 * log message, and passes server messages to the tree.
 */
using System;
using System.Windows.Forms;
using System.IO;

using CVS;
using CVS.Misc;
using CVS.Commands;

using Core.Gui.Creators;
using Core.Gui;

using NCvs.Gui;
using NCvs.Gui.Dialogs;

using CoreProperties = Core.Properties;
using Core.AddIns;

using NCvsLocalView.View;

namespace NCvsLocalView.Commands
{
	
	#region PUBLIC COMMANDS
	public class ImportCommand : AbstractMenuCommand
	{					
		public override void Run()
		{
			tree = (DirectoryTree)this.Owner;	

			// This one object is handed to the wizard and read again afterwards; the pages write
			// into it on OK, so the values read below are the edited ones. The module name
			// defaults to the folder's last path segment.
			CoreProperties.IProperties customizer = new CoreProperties.DefaultProperties();

			customizer.SetProperty("ReleaseTag", "aRelease");
			customizer.SetProperty("VendorTag", "aVendor");
			customizer.SetProperty("ExternalShell", "ssh2");
			customizer.SetProperty("LocalDirectory", tree.NodePath);
			customizer.SetProperty("RemoteModule", Path.GetFileName(tree.NodePath));

			WizardDialog d = new WizardDialog("Import Wizard", customizer, AddInTreeSingleton.AddInTree.GetTreeNode("/NCvs/Workspace/Wizards/ImportLocalDirectoryWizard"));

			if (d.ShowDialog() == DialogResult.OK)
			{
				//Cast the result
				String localDirectory = customizer.GetProperty("LocalDirectory").ToString();
				String remoteModule = customizer.GetProperty("RemoteModule").ToString();
				String vendorTag = customizer.GetProperty("VendorTag").ToString();
				String releaseTag = customizer.GetProperty("ReleaseTag").ToString();
				String logMessage = customizer.GetProperty("LogMessage").ToString();
				String rootString = customizer.GetProperty("CvsRoot").ToString();
				String shell = customizer.GetProperty("ExternalShell").ToString();
				
				CvsRoot cvsRoot = new CvsRoot(rootString);
				// The shell must be set before Connect below, since the connection opens with it.
				Connection.Shell = shell;

				WorkingDirectory dir = new WorkingDirectory(cvsRoot, localDirectory, remoteModule);

				ImportModuleCommand icmd = new ImportModuleCommand(dir, logMessage);
				icmd.LogMessage = logMessage;
				icmd.VendorString = vendorTag;
				icmd.ReleaseString = releaseTag;

				// Entries are built with CreateNewEntries, not the ReadAllExistingEntries used by
				// commit and update. This happens before the connection opens, and the finally
				// block closes the connection whatever Connect or Execute does.
				dir.CreateNewEntries();
				try {
					Connection.Connect(dir, "anonymous");
					Connection.MessageEvent += new MessageEventHandler(MessageEvent);


					icmd.Execute(Connection);
				} finally {
					Connection.Close();
				}
			}
		}

		CVSServerConnection Connection = new CVSServerConnection();
		DirectoryTree tree;

					

		private void MessageEvent(String msg)
		{
			tree.ShowMessage(msg);
		}
	}

	#endregion

}

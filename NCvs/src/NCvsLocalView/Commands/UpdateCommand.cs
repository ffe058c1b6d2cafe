/*
 * Updates the folder selected in the owning tree. It takes the root string from the first line of
 * the folder's CVS\Root file and looks for a configured connection with exactly that string. On a
 * match it runs an update with that connection's shell and password, sending server messages to
 * the tree. With no Root file, or no matching connection, it only shows a message.
 */
using System;
using System.Windows.Forms;
using System.IO;

using CVS;
using CVS.Misc;
using CVS.Commands;

using Core.Gui.Creators;

using NCvs.Logic;
using Core.Gui;

using NCvs.Gui;

using Core.AddIns;

using NCvsLocalView.View;

namespace NCvsLocalView.Commands
{
	#region PUBLIC COMMANDS
	public class UpdateCommand : AbstractMenuCommand
	{					
		public override void Run()
		{
			tree = (DirectoryTree)this.Owner;	
			String updatePath = tree.NodePath;

			String rootString = "";
			// The path is built with backslashes, so the Root file is looked up in the
			// Windows-style CVS subfolder of the selected node.
			if(File.Exists(updatePath + @"\CVS\Root")) {
				StreamReader sr = File.OpenText(updatePath + @"\CVS\Root");
				rootString = sr.ReadLine();
				sr.Close();
			}
			else
			{				
				MessageBox.Show("Can't find repository root.");
				return;
			}
			

			////search for connection with root string
			foreach(CvsConnection connection in ConnectionEntry.Connections)	
			{
					// Plain string equality, so a root that differs only in case or trailing text
					// finds no connection. The first match ends the method.
					if(connection.CvsRepositoryString == rootString)
					{
						//we found a matching connection :-)
						String root = connection.CvsRepositoryString;
						String shell = connection.ExternalShell;
				
						CvsRoot cvsRoot = new CvsRoot(root);
						Connection.Shell = shell;

						WorkingDirectory dir = new WorkingDirectory(cvsRoot, updatePath, connection.Password);
						UpdateCommand2 cm = new UpdateCommand2(dir);
						// Existing entries are loaded after the update command is created but
						// before connecting.
						dir.ReadAllExistingEntries();
						// The finally block always closes the connection, including when Connect
						// or Execute throws.
						try {
							Connection.Connect(dir, "anonymous");
							Connection.MessageEvent += new MessageEventHandler(MessageEvent);

							cm.Execute(Connection);
						} finally {
							Connection.Close();
						}
						return;
					}

			
			}

			
			MessageBox.Show("Can't find connection for this repository. Please create one for : \n" + rootString);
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

/*
 * Commits the folder selected in the owning tree. It reads the repository root from the folder's
 * CVS\Root file, finds the configured connection with the same root string, and runs a commit over
 * a server connection, sending server messages to the tree. If the Root file or a matching
 * connection is missing, it shows a message and stops.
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
	public class CommitCommand : AbstractMenuCommand
	{					
		public override void Run()
		{
			tree = (DirectoryTree)this.Owner;	
			String commitPath = tree.NodePath;
	
			String rootString = "";
			// Only the first line of CVS\Root is used. An empty file yields null, which matches no
			// connection and leads to the final message.
			if(File.Exists(commitPath + @"\CVS\Root")) 
			{
				StreamReader sr = File.OpenText(commitPath + @"\CVS\Root");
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
				// The match is exact and case-sensitive; the first matching connection is used,
				// and the method returns once it is done.
				if(connection.CvsRepositoryString == rootString)
				{
					//we found a matching connection :-)
					String root = connection.CvsRepositoryString;
					String shell = connection.ExternalShell;
				
					CvsRoot cvsRoot = new CvsRoot(root);
					Connection.Shell = shell;

					WorkingDirectory dir = new WorkingDirectory(cvsRoot, commitPath, connection.Password);
					CommitCommand2 cm = new CommitCommand2(dir);
					dir.ReadAllExistingEntries();
					// The finally block closes the connection even if Connect or Execute throws.
					// The message handler is attached only after Connect returns.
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

/*
 * Hosts the local view: a folder tree on the left, a file list filling the rest, and a message box
 * and status bar along the bottom. Selecting a folder in the tree sets the window title and
 * refills the file list.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Core.AddIns;
using Core.Gui;
using NCvs;
using NCvs.Gui;

namespace NCvsLocalView.View
{
	/// <summary>
	/// Tags that tree nodes carry to choose their icon and the tree's state.
	/// </summary>
	public enum PathTag {
		LocalFolder=0,
		LocalCvsFolder=1,
		MissingFolder=2,
	}
	
	public class LocalView : System.Windows.Forms.UserControl, IWindowContent
	{
		Core.Gui.IWorkbenchWindow myWorkspaceWindow;
		
		Splitter treeSplitter = new Splitter();
		Splitter statusTextSplitter = new Splitter();
		DirectoryTree filetree;
		FileList filelister = new FileList();
		RichTextBox statusTextBox = new RichTextBox();
		NCvsStatusBar statusBar = new NCvsStatusBar();

		public LocalView()
		{
			// The tree must exist before InitializeComponent, which wires and fills it.
			filetree = new DirectoryTree(this);
			InitializeComponent();
		}
		
		public void ShowMessage(string msg) {
			statusTextBox.AppendText(msg + "\n");
		}
		public Control Control {
			get {
				return this;
			}
		}
		
		public IWorkbenchWindow WorkbenchWindow {
			get { 
				return myWorkspaceWindow;
			}
			set {
				myWorkspaceWindow = value;
				// Relies on the tree having a selection, which building the view normally makes.
				myWorkspaceWindow.Title = filetree.NodePath;
			}
		}
		
		public NCvsStatusBar StatusBar {
			get {
				return statusBar;
			}
		}
		
		private void DirectorySelected(object sender, TreeViewEventArgs e) {
			// Under Mono the selection made while the view is built comes before any window is set.
			if (WorkbenchWindow != null) WorkbenchWindow.Title = filetree.NodePath;
			// Appends a separator, so the list receives a folder path such as "C:\src\".
			filelister.ShowFilesInPath(filetree.NodePath+System.IO.Path.DirectorySeparatorChar);
		}
		private void FileSelected(object sender, EventArgs e) {
		}

		private void InitializeComponent() {
			statusBar.Location = new System.Drawing.Point(0, 461);
			statusBar.Name = "statusBar1";
			statusBar.Size = new System.Drawing.Size(728, 20);
			statusBar.TabIndex = 2;
			this.ClientSize = new System.Drawing.Size(728, 481);
	    	this.Dock = DockStyle.Fill;
			
			filetree.Dock = DockStyle.Left;
            filetree.BorderStyle = BorderStyle.Fixed3D;
            filetree.Location = new System.Drawing.Point(0, 22);
			filetree.Size = new System.Drawing.Size(184, 157);
			filetree.TabIndex = 1;
			filetree.AfterSelect += new TreeViewEventHandler(this.DirectorySelected);
            filetree.InitializeShellTree();
			
			filelister.Dock = DockStyle.Fill;
			filelister.BorderStyle = BorderStyle.Fixed3D;
            filelister.Location = new System.Drawing.Point(0, 184);
			filelister.Sorting= SortOrder.Ascending;
			filelister.Size = new System.Drawing.Size(184, 450);
			filelister.TabIndex = 3;
			filelister.ItemActivate += new System.EventHandler(this.FileSelected);
			
            treeSplitter.Dock = System.Windows.Forms.DockStyle.Left;
            treeSplitter.Location = new System.Drawing.Point(0, 179);
            treeSplitter.Size = new System.Drawing.Size(3, 148);
            treeSplitter.TabIndex = 2;
            treeSplitter.TabStop = false;

			statusTextBox.Dock = DockStyle.Bottom;

            statusTextSplitter.Dock = System.Windows.Forms.DockStyle.Bottom;
            statusTextSplitter.Size = new System.Drawing.Size(148, 3);
			
			Controls.Add(filelister);
			Controls.Add(treeSplitter);
			Controls.Add(filetree);
			Controls.Add(statusTextSplitter);
			Controls.Add(statusTextBox);
			Controls.AddRange(new System.Windows.Forms.Control[] { statusBar });
			
			ResumeLayout(false);
		}
		
		public void Release()
		{
			this.Dispose(true);
		}

		/// <summary>
		/// Rebuilds both context menus.
		/// </summary>
		public void RedrawContent() {
			filelister.RedrawContent();
			filetree.RedrawContent();
		}
	}
}

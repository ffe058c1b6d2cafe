/*
 * Shows the local file system as a folder tree that is filled lazily. A node that has not been
 * read holds a single child with empty text as a placeholder. When the node expands,
 * PopulateSubDirectory swaps that placeholder for the real subfolders and also reads their
 * children, so each visible child already shows whether it can expand. Each node's tag marks it as
 * a plain folder, a folder that holds a CVS subfolder, or a folder listed in the CVS entries but
 * absent on disk. The tag picks the node's icon and, on a mouse press, the tree's state. Every
 * state change rebuilds the context menu from the add-in tree.
 */
using System;
using System.Windows.Forms;
using Core.AddIns;
using Core.Gui;
using Core.Util;
using NCvs;
using NCvs.Gui;
using NCvs.Commands;
using CVS;
using CVS.Misc;

namespace NCvsLocalView.View
{
	public class DirectoryTree : TreeView, IOwnerState
	{
		/// <summary>
		/// Add-in tree path whose child items become the context menu each time RedrawContent runs.
		/// </summary>
		static readonly string directoryTreeContextMenu = "/NCvs/Workspace/Views/LocalView/DirectoryTreeContextMenu";
        LocalView view;
		
		/// <summary>
		/// Values handed out through InternalState to whatever builds the context menu from this
		/// tree.
		/// </summary>
		private enum DirectoryTreeState {
			Normal=0,
			RepositorySelected=1,
			FolderSelected=2,
		}

		private DirectoryTreeState internalState = DirectoryTreeState.Normal;

		/// <summary>
		/// Joins the node texts with the tree's path separator; for example, drive node "C:" then
		/// "src" gives "C:\src" with the default backslash. A selected node is required.
		/// </summary>
		public string NodePath {
			get {
				return SelectedNode.FullPath;
			}
		}

		public Enum InternalState {
			get {
				return internalState;
			}
			// Every set rebuilds the menu, even when the state has not changed; the value must be
			// a DirectoryTreeState or the cast throws.
			set {
				internalState = (DirectoryTreeState)value;
				RedrawContent();
			}
		}


		public DirectoryTree(LocalView view)
		{
			this.view = view;
			
			// The order of adds fixes the image indexes used below: 0 and 1 are a closed and an
			// open folder, 2 and 3 a closed and an open CVS folder, 4 a missing folder, 5 a
			// CD-ROM, 6 a drive and 7 a floppy.
			ImageList imgs = new ImageList();
			
			imgs.Images.Add(GlobalResources.GetBitmap("ClosedLocalFolder"));
			imgs.Images.Add(GlobalResources.GetBitmap("OpenLocalFolder"));
			imgs.Images.Add(GlobalResources.GetBitmap("ClosedLocalCvsFolder"));
			imgs.Images.Add(GlobalResources.GetBitmap("OpenLocalCvsFolder"));
			imgs.Images.Add(GlobalResources.GetBitmap("MissingFolder"));
			imgs.Images.Add(GlobalResources.GetBitmap("cdrom"));
			imgs.Images.Add(GlobalResources.GetBitmap("drive"));
			imgs.Images.Add(GlobalResources.GetBitmap("floppy"));
			
			ImageList = imgs;
			InitializeComponent();
			
			Sorted = true;
			HideSelection=false;
			MouseDown+=new MouseEventHandler(SetState);
		}


		/// <summary>
		/// A right-click selects the node under the mouse, so the menu's commands act on it, and
		/// the state follows that node; any node with a tag, including a missing folder, counts as
		/// a folder.
		/// </summary>
		private void SetState(object sender, MouseEventArgs e) {
			TreeNode node=GetNodeAt(e.X, e.Y);
			if (node!=null && e.Button==MouseButtons.Right) {
				SelectedNode=node;
			}
			// A press on empty space, or on an untagged drive node, returns the tree to Normal.
			if (node!=null && node.Tag!=null) {
				if ((PathTag)node.Tag==PathTag.LocalCvsFolder) {
					InternalState=DirectoryTreeState.RepositorySelected;
				} else {
					InternalState=DirectoryTreeState.FolderSelected;
				}
			} else {
				InternalState=DirectoryTreeState.Normal;
			}
		}			

		private void InitializeComponent() {			
			this.BeforeSelect += new TreeViewCancelEventHandler(this.BeforeSelectPath);
			this.AfterSelect += new TreeViewEventHandler(this.AfterSelectPath);
		}
		
		/// <summary>
		/// Only plain folders and CVS folders switch icons; missing folders and drive nodes keep
		/// the icon they were given.
		/// </summary>
		private void SetClosedIcon(TreeNode node) {
			if (node.Tag!=null) {
				switch ((PathTag)node.Tag) {
					case PathTag.LocalFolder:
                    	node.SelectedImageIndex = node.ImageIndex = 0;
						break;
					case PathTag.LocalCvsFolder:
                    	node.SelectedImageIndex = node.ImageIndex = 2;
						break;
				}
			}
		}
		private void SetOpenedIcon(TreeNode node) {
			if (node.Tag!=null) {
				switch ((PathTag)node.Tag) {
					case PathTag.LocalFolder:
                    	node.SelectedImageIndex = node.ImageIndex = 1;
						break;
					case PathTag.LocalCvsFolder:
                    	node.SelectedImageIndex = node.ImageIndex = 3;
						break;
				}
			}
			
		}
		
				
		/// <summary>
		/// The node losing the selection gets its closed icon here, and the new one gets its open
		/// icon in AfterSelectPath; root drive nodes are skipped so their drive icons stay.
		/// </summary>
		private void BeforeSelectPath(object sender, TreeViewCancelEventArgs e) {
			if (SelectedNode!=null && SelectedNode.Parent!=null) {
				SetClosedIcon(SelectedNode);
			}
		}
		private void AfterSelectPath(object sender, TreeViewEventArgs e) {
			if (SelectedNode!=null && SelectedNode.Parent!=null) {
                SetOpenedIcon(SelectedNode);
			}
		}
        
        
        
		/// <summary>
		/// Matches each path component against the current level, ignoring case, then fills,
		/// expands and selects the match, so the last matched folder ends up selected. A component
		/// with no match leaves the level unchanged, so the next component is matched at the same
		/// level.
		/// </summary>
		private void PopulateShellTree(string path) {
			string[] dirs = path.Split(System.IO.Path.DirectorySeparatorChar);
			TreeNodeCollection nodes = Nodes;
            foreach (string dir in dirs) {
				foreach (TreeNode node in nodes) {
					if (node.Text.ToUpper().Equals(dir.ToUpper())) {
						SelectedNode = node;
						PopulateSubDirectory(node, 2);
						node.Expand();
						nodes = node.Nodes;
						break;
					}
				}
            }
        }

        /// <summary>
        /// depth is decremented first, so a call with 2 reads this node and looks one level into
        /// its children, and a call with 0 returns at once. Only a node whose sole child is the
        /// placeholder is read; a node already read passes the lookahead on to its children
        /// instead.
        /// </summary>
        private void PopulateSubDirectory(TreeNode curNode, int depth)
        {
            if ((--depth) < 0) return;
            if (curNode.Nodes.Count == 1 && curNode.Nodes[0].Text.Equals("")) {
				// The listing happens before Clear, so if it throws, the placeholder is kept and
				// the node can be read again later.
				string[] subdirs = System.IO.Directory.GetDirectories(curNode.FullPath + System.IO.Path.DirectorySeparatorChar);
				curNode.Nodes.Clear();
				foreach (string dir in subdirs) {
					// Only a subfolder named exactly "CVS" is hidden; the comparison is
					// case-sensitive.
					if (System.IO.Path.GetFileName(dir) != "CVS") {
						string nodeText = System.IO.Path.GetFileName(dir);
						System.IO.FileAttributes attributes;
						try {
							attributes = System.IO.File.GetAttributes(dir);
						} catch (System.IO.IOException) {
							// A folder that vanished after it was listed is left out.
							continue;
						}
						if ((attributes & System.IO.FileAttributes.Hidden) == 0) {
						    TreeNode node = new TreeNode(nodeText);
						    // A folder counts as a CVS folder when it holds a CVS subfolder.
						    if (System.IO.Directory.Exists(dir + System.IO.Path.DirectorySeparatorChar + "CVS")) {
								node.Tag=PathTag.LocalCvsFolder;
								node.SelectedImageIndex = node.ImageIndex = 2;
							} else {
								node.Tag=PathTag.LocalFolder;
								node.SelectedImageIndex = node.ImageIndex = 0;
							}
						    // The placeholder makes the node show an expand sign; if the lookahead
						    // finds no subfolders, Clear removes it and the sign goes away.
						    node.Nodes.Add(new TreeNode(""));
						    curNode.Nodes.Add(node);
							LookAhead(node, depth);
						}
					}
				}
				// Directories named in the CVS entries but absent on disk are added as missing
				// folders with no placeholder, so they cannot be expanded. A null result adds
				// nothing.
				Entry[] entries=Entry.RetrieveEntries(curNode.FullPath);
				if (entries!=null) {
				    foreach (Entry entry in entries) {
				    	if (entry.IsDirectory && !System.IO.Directory.Exists(curNode.FullPath + System.IO.Path.DirectorySeparatorChar + entry.Name)) {
							TreeNode node = new TreeNode(entry.Name);
							node.Tag = PathTag.MissingFolder;
					    	node.SelectedImageIndex = node.ImageIndex = 4;
							curNode.Nodes.Add(node);
					    }
					}
				}
            } else {
                // Loops over a copy because LookAhead may remove nodes from the collection during
                // the loop.
                foreach (TreeNode node in new System.Collections.ArrayList(curNode.Nodes)) {
					 LookAhead(node, depth);
				}
            }
        }

        /// <summary>
        /// Loads a child folder ahead only to know whether it has subfolders, so its errors do not
        /// stop the parent: a folder that can't be read keeps its placeholder, and its own expand
        /// shows the error; a folder that vanished is left out.
        /// </summary>
        private void LookAhead(TreeNode node, int depth)
        {
            try {
                PopulateSubDirectory(node, depth);
            } catch (Exception) {
                if (!System.IO.Directory.Exists(node.FullPath)) node.Remove();
            }
        }


        /// <summary>
        /// A read error shows a message and cancels the expand, so the node stays closed and keeps
        /// its placeholder.
        /// </summary>
        protected override void OnBeforeExpand(TreeViewCancelEventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            try {
                PopulateSubDirectory(e.Node, 2);
				Cursor.Current = Cursors.Default;
                SetOpenedIcon(e.Node);
            } catch (Exception ex) {
                MessageBox.Show(ex.Message, "Device error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                e.Cancel = true;
            }
            Cursor.Current = Cursors.Default;
        }
        /// <summary>
        /// Root drive nodes keep their drive icon.
        /// </summary>
        protected override void OnBeforeCollapse(TreeViewCancelEventArgs e) {
			if (e.Node.Parent!=null)
				SetClosedIcon(e.Node);
		}

        /// <summary>
        /// Rebuilds the roots from the logical drives. Each name loses its last character: "C:\"
        /// becomes "C:", and FullPath plus a separator gives "C:\" back.
        /// </summary>
        public void InitializeShellTree() {
            string[] drives = System.IO.Directory.GetLogicalDrives();
			Nodes.Clear();
            foreach (string drive in drives) {
                TreeNode node = new TreeNode(drive.Substring(0, drive.Length - 1));
                Nodes.Add(node);
                node.Nodes.Add(new TreeNode(""));
				// Only the C drive, or the root of a Unix file system, is expanded and selected at
				// start, which fills the file list through the selection handler.
				if (drive == "C:\\" || drive == "/") {
					// Expanding runs OnBeforeExpand, which reads the drive; the selection raises
					// AfterSelect.
					node.Expand();
					SelectedNode = node;
				}
				// CD-ROM drives get image 5, floppies 7, and every other type 6.
				switch (FileUtility.GetDriveType(drive)) {
					case DriveType.CdRom:
	                    node.SelectedImageIndex = node.ImageIndex = 5;
						break;
					case DriveType.Floppy:
		                node.SelectedImageIndex = node.ImageIndex = 7;
						break;
					case DriveType.Network:
		            	node.SelectedImageIndex = node.ImageIndex = 6;
						break;
					case DriveType.Removable:
		                node.SelectedImageIndex = node.ImageIndex = 6;
						break;
					default:
		                node.SelectedImageIndex = node.ImageIndex = 6;
		                break;
        		}
            }
        }

		/// <summary>
		/// The old menu is disposed and a new one is built with this tree as owner, so the items
		/// are made against the current state.
		/// </summary>
		public void RedrawContent() {
			if (ContextMenu != null) ContextMenu.Dispose();
			ContextMenu=new ContextMenu((MenuItem[])AddInTreeSingleton.AddInTree.GetTreeNode(directoryTreeContextMenu).BuildChildItems(this).ToArray(typeof(MenuItem)));
		}
		/// <summary>
		/// Forwards the message to the owning view's message box.
		/// </summary>
		public void ShowMessage(string msg) {
			view.ShowMessage(msg);
		}
	}
}

/*
 * Lists the files of one folder with their CVS status by merging the directory listing with the
 * entries read from that folder's CVS data. Each row is a FileListItem whose status comes from its
 * entry and the file's modification time. That status sets both the status column text and the
 * icon. Entries whose file is gone are added as rows marked missing. Selection changes move the
 * list between Normal and FileSelected, and each change rebuilds the context menu from the add-in
 * tree.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using Core.AddIns;
using Core.Gui;
using Core.Util;
using NCvs;
using NCvs.Gui;
using CVS;

namespace NCvsLocalView.View
{
	public class FileList : ListView, IOwnerState
	{
		private enum FileListState {
			Normal=0,
			FileSelected=1,
		}
		
		public enum FileStatus {
			Unknown=0,
			Text=1,
			Binary=2,
			Missing=3,
			Conflict=4,
			ChangedText=5,
			ChangedBinary=6,
		}
		
		/// <summary>
		/// A row with seven cells in header order: file, revision, option, status, tag, date and
		/// conflict. A null full name marks a file that is listed in the entries but absent on
		/// disk.
		/// </summary>
		public class FileListItem : ListViewItem {
			FileStatus fileStatus=FileStatus.Unknown;
			string fullname;
			CVS.Misc.Entry entry;
			
			/// <summary>
			/// Seven cells are created up front so SubItems[1] through SubItems[6] exist before any
			/// entry is set.
			/// </summary>
			public FileListItem(string fullname) : base(new string[] {System.IO.Path.GetFileName(fullname), "", "", "", "", "", ""}) {
				this.fullname=fullname;
				SetIconText();
			}
			
			public string FullName{
				get {
					return fullname;
				}
			}
			
			public CVS.Misc.Entry Entry{
				get {
					return entry;
				}
				// With no full name, the entry's name is used and the status becomes Missing.
				// Otherwise the status is Binary or Text, and any conflict text overrides both
				// with Conflict. The value must not be null.
				set {
					entry=value;
					if (fullname==null) {
						Text=fullname=entry.Name;
						fileStatus=FileStatus.Missing;
					} else {
						if (entry.IsBinaryFile) {
							fileStatus=FileStatus.Binary;
						} else {
							fileStatus=FileStatus.Text;
						}
						if (entry.Conflict!=null) {
							fileStatus=FileStatus.Conflict;
						}
					}
					SubItems[1].Text = entry.Revision;
					SubItems[2].Text = entry.Options;
					SubItems[4].Text = entry.Tag;
					SubItems[5].Text = entry.Date;
					SubItems[6].Text = entry.Conflict;
					SetIconText();
				}
			}
			
			/// <summary>
			/// Only Text and Binary turn into their changed forms, so Unknown, Missing and Conflict
			/// rows keep their status.
			/// </summary>
			public void SetDirty() {
				if (fileStatus==FileStatus.Text) {
					fileStatus=FileStatus.ChangedText;
				} else if (fileStatus==FileStatus.Binary) {
					fileStatus=FileStatus.ChangedBinary;
				}
				SetIconText();
			}
			
			/// <summary>
			/// The image indexes follow the order in which the constructor adds the images.
			/// </summary>
			private void SetIconText() {
				switch (fileStatus) {
					case FileStatus.Unknown:
						SubItems[3].Text = "NonCvs file";
						ImageIndex=0;
						break;
					case FileStatus.Text:
						SubItems[3].Text = "Text";
						ImageIndex=1;
						break;
					case FileStatus.Binary:
						SubItems[3].Text = "Binary";
						ImageIndex=2;
						break;
					case FileStatus.Missing:
						SubItems[3].Text = "Missing";
						ImageIndex=5;
						break;
					case FileStatus.Conflict:
						SubItems[3].Text = "Conflict";
						ImageIndex=6;
						break;
					case FileStatus.ChangedText:
						SubItems[3].Text = "Changed";
						ImageIndex=3;
						break;
					case FileStatus.ChangedBinary:
						SubItems[3].Text = "Changed";
						ImageIndex=4;
						break;
				}
			}
		}


		static readonly string fileListContextMenu = "/NCvs/Workspace/Views/LocalView/FileListContextMenu";

		FileListState internalState;
				
		
		/// <summary>
		/// Every set rebuilds the context menu; the value must be a FileListState or the cast
		/// throws.
		/// </summary>
		public Enum InternalState {
			get {
				return internalState;
			}
			set {
				internalState = (FileListState)value;
				RedrawContent();
			}
		}
		
		public void RedrawContent() {
			if (ContextMenu != null) ContextMenu.Dispose();
			ContextMenu=new ContextMenu((MenuItem[])AddInTreeSingleton.AddInTree.GetTreeNode(fileListContextMenu).BuildChildItems(this).ToArray(typeof(MenuItem)));
		}
		
		private void MySelectedIndexChanged(object sender, EventArgs e) {
			if (SelectedItems.Count>0) {
				InternalState=FileListState.FileSelected;
			} else {
				InternalState=FileListState.Normal;
			}
		}

		public FileList()
		{
			internalState=FileListState.Normal;
			// The column order matches the SubItems indexes used by FileListItem.
			Columns.Add("File", 200, HorizontalAlignment.Left);
			Columns.Add("Rev.", 50, HorizontalAlignment.Left);
			Columns.Add("Option", 50, HorizontalAlignment.Left);
			Columns.Add("Status", 100, HorizontalAlignment.Left);
			Columns.Add("Tag", 100, HorizontalAlignment.Left);
			Columns.Add("Date", 150, HorizontalAlignment.Left);
			Columns.Add("Conflict", 150, HorizontalAlignment.Left);
            HeaderStyle = ColumnHeaderStyle.Clickable;
            View = System.Windows.Forms.View.Details;
			this.Alignment = ListViewAlignment.Left;
			this.FullRowSelect = true;
			HideSelection=false;
            ImageList imgs = new ImageList();
            imgs.ImageSize = new Size(16, 16);
			imgs.Images.Add(GlobalResources.GetBitmap("UnknownFile"));
			imgs.Images.Add(GlobalResources.GetBitmap("TextFile"));
			imgs.Images.Add(GlobalResources.GetBitmap("BinaryFile"));
			imgs.Images.Add(GlobalResources.GetBitmap("ChangedTextFile"));
			imgs.Images.Add(GlobalResources.GetBitmap("ChangedBinaryFile"));
			imgs.Images.Add(GlobalResources.GetBitmap("MissingFile"));
			imgs.Images.Add(GlobalResources.GetBitmap("ConflictFile"));
			
            SmallImageList=LargeImageList = imgs;
            base.SelectedIndexChanged += new System.EventHandler(this.MySelectedIndexChanged);
			// Going through the property builds the first context menu.
			InternalState=FileListState.Normal;
		}
		
		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
		}
		
		/// <summary>
		/// Gives each file a row, pairs it with the entry whose name matches exactly, then adds
		/// rows for entries that have no file.
		/// </summary>
		public void ShowFilesInPath(string path) {
			string[] files;
			try {
				// An unreadable folder shows an empty list.
				files=Directory.GetFiles(path);
			} catch (Exception) {
				Items.Clear();
				return;
			}
			// BeginUpdate and EndUpdate hold back repainting while rows are added.
			BeginUpdate();
			CVS.Misc.Entry[] fileEntries = CVS.Misc.Entry.RetrieveEntries(path);
			Items.Clear();
			FileListItem fileListItem;
			foreach (string file in files) {
				fileListItem=new FileListItem(file);
				if (fileEntries!=null) {
					foreach (CVS.Misc.Entry entry in fileEntries) {
						if (entry.Name == Path.GetFileName(file)) {
							fileListItem.Entry=entry;
							Console.WriteLine("Found entry");
							break;
						}
					}
				}
				// A file whose modification time, to the whole second, differs from the timestamp
				// in its entry is marked changed; files with no entry are never marked.
				DateTime written = File.GetLastWriteTimeUtc(file);
				// For example, a write at 5.73 seconds past the minute is cut to 5.00 before it is
				// compared with the entry's timestamp.
				if (fileListItem.Entry!=null && written.AddTicks(-written.Ticks % TimeSpan.TicksPerSecond)!=fileListItem.Entry.TimeStamp) {
					fileListItem.SetDirty();
				}
				Items.Add(fileListItem);
			}
			if (fileEntries!=null) {
				foreach (CVS.Misc.Entry fileEntry in fileEntries) {
					// Directory entries are skipped; an entry whose file is absent gets a row with
					// no full name, which the Entry setter marks Missing.
					if (!fileEntry.IsDirectory && !File.Exists(path + Path.DirectorySeparatorChar + fileEntry.Name)) {
						fileListItem=new FileListItem(null);
						fileListItem.Entry=fileEntry;
						Items.Add(fileListItem);
					}
				}
			}
			EndUpdate();
		}
		
	}
}

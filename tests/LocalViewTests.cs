/*
 * Tests the LocalView control: its DirectoryTree of folders and the FileList of the selected
 * folder's files. Open walks the tree from its first node along the path's segments, expanding
 * each node on the way, and the import and application tests reuse it to select folders. Each test
 * builds a working copy and changes files or folders behind the view's back. It then reads
 * statuses, folder tags, context menus or message boxes. MenuAt right-clicks a node through
 * Gui.MouseDown and returns the texts of the visible menu items.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using NCvsLocalView.View;
using Xunit;

namespace Tests
{
	public class LocalViewTests
	{
		/// <summary>
		/// Opens the folders of the path one by one in the view's tree, as the user would.
		/// </summary>
		public static TreeNode Open(DirectoryTree tree, string path)
		{
			// Splitting "/a/b" gives "", "a", "b". Skip(1) drops the empty first part, so the path
			// must be absolute and the first node stands for the root.
			TreeNode node = tree.Nodes[0];
			foreach (string name in path.Split('/').Skip(1)) {
				node.Expand();
				// Single throws if a segment has no matching child or has more than one, so a
				// missing folder fails here.
				node = node.Nodes.Cast<TreeNode>().Single(child => child.Text == name);
			}
			return node;
		}

		static string Status(FileList list, string name)
		{
			// The status is in the fourth column (SubItems[3]). The revision checked below is in
			// SubItems[1].
			return list.Items.Cast<ListViewItem>().Single(item => item.Text == name).SubItems[3].Text;
		}

		[Fact]
		public void TheFileListGivesEachFileItsStatus()
		{
			string root;
			string copy = Cvs.CheckOut(out root, "plain.txt", "edited.txt", "gone.txt");
			File.WriteAllBytes(Path.Combine(copy, "image.png"), new byte[] { 0, 1, 2 });
			// The -kb flag adds the file to CVS as binary, so the list must show Binary rather
			// than Text.
			Cvs.Run(copy, root, "add", "-kb", "image.png");
			Cvs.Run(copy, root, "commit", "-m", "image", "image.png");
			File.AppendAllText(Path.Combine(copy, "edited.txt"), "edit\n");
			// The edited file's time is moved five seconds past now, so it cannot match the time
			// recorded at checkout even when the edit lands in the same second.
			File.SetLastWriteTimeUtc(Path.Combine(copy, "edited.txt"), DateTime.UtcNow.AddSeconds(5));
			File.Delete(Path.Combine(copy, "gone.txt"));
			File.WriteAllText(Path.Combine(copy, "new.txt"), "new\n");
			// merged.txt gets a conflict marker and an Entries line whose timestamp field begins
			// with "Result of merge". The list must report this combination as Conflict.
			File.WriteAllText(Path.Combine(copy, "merged.txt"), "<<<<<<<\n");
			File.AppendAllText(Path.Combine(copy, "CVS/Entries"), "/merged.txt/1.2/Result of merge+Mon Dec 14 08:00:00 2026//\n");

			LocalView view = new LocalView();
			DirectoryTree tree = view.Controls.OfType<DirectoryTree>().Single();
			tree.SelectedNode = Open(tree, copy);
			FileList list = view.Controls.OfType<FileList>().Single();

			Assert.Equal("Text", Status(list, "plain.txt"));
			Assert.Equal("Changed", Status(list, "edited.txt"));
			Assert.Equal("Binary", Status(list, "image.png"));
			Assert.Equal("Missing", Status(list, "gone.txt"));
			Assert.Equal("NonCvs file", Status(list, "new.txt"));
			Assert.Equal("Conflict", Status(list, "merged.txt"));
			Assert.Equal("1.1.1.1", list.Items.Cast<ListViewItem>().Single(item => item.Text == "plain.txt").SubItems[1].Text);
		}

		[Fact]
		public void TheTreeTagsFoldersAndItsMenuFollowsTheNodeUnderTheMouse()
		{
			string root;
			string copy = Cvs.CheckOut(out root, "sub/file.txt", "gone/file.txt");
			// "gone" stays in CVS but loses its folder, "plain" has no CVS data, and ".hidden"
			// gets the Hidden attribute; the expanded children must leave ".hidden" out.
			Directory.Delete(Path.Combine(copy, "gone"), true);
			Directory.CreateDirectory(Path.Combine(copy, "plain"));
			Directory.CreateDirectory(Path.Combine(copy, ".hidden"));
			File.SetAttributes(Path.Combine(copy, ".hidden"), FileAttributes.Hidden | FileAttributes.Directory);

			// Here the view sits in a shown form, so the tree has a handle and node.Bounds gives a
			// real position for MenuAt's right-click.
			Form form = new Form();
			LocalView view = new LocalView();
			form.Controls.Add(view);
			form.Show();
			try {
				DirectoryTree tree = view.Controls.OfType<DirectoryTree>().Single();
				TreeNode node = Open(tree, copy);
				Assert.Equal(PathTag.LocalCvsFolder, node.Tag);
				node.Expand();
				Assert.Equal(new[] { "gone", "plain", "sub" }, node.Nodes.Cast<TreeNode>().Select(child => child.Text).OrderBy(text => text));
				Assert.Equal(new object[] { PathTag.MissingFolder, PathTag.LocalFolder, PathTag.LocalCvsFolder },
					new[] { "gone", "plain", "sub" }.Select(name => node.Nodes.Cast<TreeNode>().Single(child => child.Text == name).Tag));

				// A CVS folder offers Update and Commit, a plain folder offers only Import..., and
				// the root node shows no item.
				Assert.Equal(new[] { "Update", "Commit" }, MenuAt(tree, node));
				TreeNode plain = node.Nodes.Cast<TreeNode>().Single(child => child.Text == "plain");
				Assert.Equal(new[] { "Import..." }, MenuAt(tree, plain));
				string imported = null;
				// Import... on the plain folder opens the wizard. Its first text box must hold the
				// node's FullPath, and Cancel closes it again.
				Gui.Answer(tree.ContextMenu.MenuItems.Cast<MenuItem>().Single(item => item.Text == "Import...").PerformClick, delegate(Form wizard) {
					imported = Gui.All(wizard).OfType<TextBox>().First().Text;
					Gui.Press(wizard, "Cancel");
				});
				Assert.Equal(plain.FullPath, imported);
				Assert.Empty(MenuAt(tree, tree.Nodes[0]));
			} finally {
				form.Close();
			}
		}

		[Fact]
		public void AFolderWhoseSubfolderVanishedStillOpens()
		{
			string root;
			string copy = Cvs.CheckOut(out root, "a/gone/file.txt", "a/kept/file.txt");
			LocalView view = new LocalView();
			TreeNode folder = Open(view.Controls.OfType<DirectoryTree>().Single(), copy + "/a");
			// The subfolder is deleted after its parent node is reached but before that node
			// expands, so expanding meets a CVS entry whose folder is gone.
			Directory.Delete(Path.Combine(copy, "a/gone"), true);

			// A null result means no message box appeared while expanding. Unlike the missing
			// folder in the test above, the vanished one is left out of the children.
			Assert.Null(Gui.MessageOf(folder.Expand));
			Assert.True(folder.IsExpanded);
			Assert.Equal(new[] { "kept" }, folder.Nodes.Cast<TreeNode>().Select(child => child.Text));
		}

		static string[] MenuAt(DirectoryTree tree, TreeNode node)
		{
			// EnsureVisible scrolls the node into view so its Bounds lie inside the tree. The
			// click lands 2 pixels inside the node's corner.
			node.EnsureVisible();
			Gui.MouseDown(tree, MouseButtons.Right, node.Bounds.X + 2, node.Bounds.Y + 2);
			return tree.ContextMenu.MenuItems.Cast<MenuItem>().Where(item => item.Visible).Select(item => item.Text).ToArray();
		}
	
		[Fact]
		public void ViewOpensTheSelectedFileWithNotepad()
		{
			string folder = Cvs.NewFolder();
			// A shell script named notepad.exe writes its arguments to a file named "opened" next
			// to itself. Putting its folder first on PATH makes it the program that gets launched.
			File.WriteAllText(Path.Combine(folder, "notepad.exe"), "#!/bin/sh\nprintf %s \"$*\" > \"$(dirname \"$0\")/opened\"\n");
			Process.Start("chmod", "+x " + Path.Combine(folder, "notepad.exe")).WaitForExit();
			Environment.SetEnvironmentVariable("PATH", folder + ":" + Environment.GetEnvironmentVariable("PATH"));
			File.WriteAllText(Path.Combine(folder, "read me.txt"), "text");

			LocalView view = new LocalView();
			DirectoryTree tree = view.Controls.OfType<DirectoryTree>().Single();
			tree.SelectedNode = Open(tree, folder);
			FileList list = view.Controls.OfType<FileList>().Single();
			view.CreateControl();
			FileList.FileListItem file = list.Items.Cast<FileList.FileListItem>().Single(item => item.Text == "read me.txt");
			file.Selected = true;
			list.ContextMenu.MenuItems.Cast<MenuItem>().Single(item => item.Text == "View").PerformClick();

			string opened = Path.Combine(folder, "opened");
			// The launched process runs independently, so the test polls for its output up to 100
			// times, 100 ms apart. The file name contains a space, and $* joins the arguments with
			// spaces, so the text matches whether the path arrives as one argument or two.
			for (int i = 0; i < 100 && !File.Exists(opened); i++) System.Threading.Thread.Sleep(100);
			Assert.Equal(file.FullName, File.ReadAllText(opened).Trim());
		}
	}
}

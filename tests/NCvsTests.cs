/*
 * Runs the whole application. NCvsMain.Main runs the message loop, and a one-time Application.Idle
 * handler inspects the main window and then closes it so that Main returns. An exception thrown
 * inside the handler is stored and rethrown after Main, so the asserts run outside the loop. A
 * second test checks that the FileList's View item is visible only while a file is selected.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Core.Gui;
using NCvs;
using NCvs.Gui;
using NCvsLocalView.View;
using Xunit;

namespace Tests
{
	public class NCvsTests
	{
		[Fact]
		public void TheStartOpensALocalViewOfTheRootAndBrowseOpensAnother()
		{
			TreeNode selected = null;
			int views = 0;
			string title = null;
			Exception failure = null;
			EventHandler idle = null;
			idle = delegate {
				// The handler removes itself first, so it runs only once even though Idle fires
				// repeatedly.
				Application.Idle -= idle;
				Form mainWindow = (Form)WorkspaceSingleton.Workspace;
				try {
					LocalView view = mainWindow.MdiChildren.Single().Controls.OfType<LocalView>().Single();
					DirectoryTree tree = view.Controls.OfType<DirectoryTree>().Single();
					// The start selection is cloned before Open moves it, so the later asserts
					// still see it: a root node with empty text whose children include "tmp".
					selected = (TreeNode)tree.SelectedNode.Clone();
					tree.SelectedNode = LocalViewTests.Open(tree, "/tmp");
					title = view.Parent.Text;
					mainWindow.Menu.MenuItems[0].MenuItems.Cast<MenuItem>().Single(item => item.Text == "&Browse local folders").PerformClick();
					views = mainWindow.MdiChildren.Count(child => child.Controls.OfType<LocalView>().Any());
				} catch (Exception e) {
					failure = e;
				}
				// Close is reached even after a failure, which is what lets Main return.
				mainWindow.Close();
			};
			Application.Idle += idle;
			NCvsMain.Main();
			if (failure != null) throw failure;

			Assert.Equal("", selected.Text);
			Assert.Contains(selected.Nodes.Cast<TreeNode>(), node => node.Text == "tmp");
			Assert.Equal(2, views);
			// Selecting /tmp titles the view's parent "\tmp".
			Assert.Equal("\\tmp", title);
		}
	
		[Fact]
		public void TheFileListMenuShowsViewOnlyWhileAFileIsSelected()
		{
			FileList list = new FileList();
			list.CreateControl();
			list.Items.Add(new FileList.FileListItem(Path.GetTempFileName()));
			Assert.False(list.ContextMenu.MenuItems.Cast<MenuItem>().Single(item => item.Text == "View").Visible);
			list.Items[0].Selected = true;
			Assert.True(list.ContextMenu.MenuItems.Cast<MenuItem>().Single(item => item.Text == "View").Visible);
		}
	}
}

/*
 * Each test makes real repositories through Cvs and selects a folder in a new LocalView's
 * DirectoryTree. It then runs a command with that tree as Owner and checks either the cvs output
 * that the view shows or the message that the command gives.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using NCvsLocalView.Commands;
using NCvsLocalView.View;
using Xunit;

namespace Tests
{
	public class CommandTests
	{
		static DirectoryTree Select(LocalView view, string folder)
		{
			DirectoryTree tree = view.Controls.OfType<DirectoryTree>().Single();
			tree.SelectedNode = LocalViewTests.Open(tree, folder);
			return tree;
		}

		static string Messages(LocalView view)
		{
			return view.Controls.OfType<RichTextBox>().Single().Text;
		}

		[Fact]
		public void CommitSendsAnEditAndUpdateBringsItToAnotherCopy()
		{
			string root;
			string first = Cvs.CheckOut(out root, "file.txt");
			// A second working copy of the same module, beside the first, is the one that receives
			// the committed edit.
			string second = Cvs.CheckOut(root, Path.GetDirectoryName(first), "second");
			Cvs.SaveConnection(root);
			File.WriteAllText(Path.Combine(first, "file.txt"), "edited\n");

			LocalView view = new LocalView();
			CommitCommand commit = new CommitCommand();
			commit.Owner = Select(view, first);
			commit.Run();
			Assert.Contains("new revision: 1.2", Messages(view));

			UpdateCommand update = new UpdateCommand();
			update.Owner = Select(view, second);
			update.Run();
			Assert.Contains("U file.txt", Messages(view));
			Assert.Equal("edited\n", File.ReadAllText(Path.Combine(second, "file.txt")));
		}

		[Fact]
		public void UpdateAndCommitNeedARootAndASavedConnection()
		{
			string root;
			string copy = Cvs.CheckOut(out root, "file.txt");
			string plain = Cvs.NewFolder();
			// The saved connection names another root, so no connection matches the copy's
			// repository. The plain folder has no CVS folder, so it has no root.
			Cvs.SaveConnection(":local:/elsewhere");
			LocalView view = new LocalView();
			UpdateCommand update = new UpdateCommand();
			update.Owner = Select(view, plain);
			Assert.Equal("Can't find repository root.", Gui.MessageOf(update.Run));

			File.WriteAllText(Path.Combine(copy, "file.txt"), "edited\n");
			CommitCommand commit = new CommitCommand();
			commit.Owner = Select(view, copy);
			Assert.Equal("Can't find connection for this repository. Please create one for : \n" + root, Gui.MessageOf(commit.Run));
			// The log has no revision 1.2, which shows that the commit never reached the
			// repository.
			Assert.DoesNotContain("1.2", Cvs.Run(copy, root, "log", "file.txt"));
		}
	}
}

/*
 * Tests the import wizard that an ImportCommand opens when its Owner is a DirectoryTree with a
 * folder selected. Each wizard test makes a new folder holding a repository root and a project
 * folder with one file. It runs the command under Gui.Answer and steps through the wizard's pages
 * with its buttons and text boxes. Afterwards it checks out or inspects the repository to see
 * whether anything was imported. The last test feeds one property bag to each panel on its own and
 * checks when that panel allows finishing.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Core.Properties;
using NCvs.Gui.Dialogs.ImportWizard;
using NCvsLocalView.Commands;
using NCvsLocalView.View;
using Xunit;

namespace Tests
{
	public class ImportTests
	{
		/// <summary>
		/// Boxes are picked by their position in Gui.All's walk, where each child comes before its
		/// own children, so indexes such as [0] and [1] depend on the controls the wizard holds on
		/// the current page.
		/// </summary>
		static TextBoxBase[] Boxes(Form wizard)
		{
			return Gui.All(wizard).OfType<TextBoxBase>().ToArray();
		}

		static Button Finish(Form wizard)
		{
			return Gui.All(wizard).OfType<Button>().Single(b => b.Text == "Finish");
		}

		/// <summary>
		/// The command is never given a path: the folder reaches it only through the tree set as
		/// Owner, whose selected node has been opened down to that folder.
		/// </summary>
		static ImportCommand Command(string folder)
		{
			LocalView view = new LocalView();
			DirectoryTree tree = view.Controls.OfType<DirectoryTree>().Single();
			tree.SelectedNode = LocalViewTests.Open(tree, folder);
			ImportCommand command = new ImportCommand();
			command.Owner = tree;
			return command;
		}

		static string NewSource(out string root)
		{
			string folder = Cvs.NewFolder();
			// The root is ":local:" followed by the repository path inside the new folder, and the
			// project sits beside the repository so a checkout can go into the same parent.
			root = ":local:" + Path.Combine(folder, "repository");
			Cvs.Run(folder, root, "init");
			string source = Path.Combine(folder, "project");
			Directory.CreateDirectory(source);
			File.WriteAllText(Path.Combine(source, "main.c"), "int main;\n");
			return source;
		}

		[Fact]
		public void TheWizardImportsAPlainFolderAsANewModule()
		{
			string root;
			string source = NewSource(out root);
			string[] first = null;
			// The first page's box texts are recorded. The second page's second box gets the root.
			// On the third page Finish must stay disabled until a log message is typed.
			Gui.Answer(Command(source).Run, delegate(Form wizard) {
				first = Boxes(wizard).Select(box => box.Text).ToArray();
				Gui.Press(wizard, "Next >");
				Boxes(wizard)[1].Text = root;
				Gui.Press(wizard, "Next >");
				Assert.False(Finish(wizard).Enabled);
				Boxes(wizard)[0].Text = "The first import";
				Finish(wizard).PerformClick();
			});

			// The first box shows the source with a leading backslash and all slashes turned into
			// backslashes: "/tmp/x/project" becomes "\tmp\x\project". The module name defaults to
			// the folder name, followed by the two default tags.
			Assert.Equal(new[] { "\\" + source.Substring(1).Replace('/', '\\'), "project", "aVendor", "aRelease" }, first);
			string copy = Path.Combine(Path.GetDirectoryName(source), "copy");
			Cvs.Run(Path.GetDirectoryName(source), root, "checkout", "-d", "copy", "project");
			Assert.Equal("int main;\n", File.ReadAllText(Path.Combine(copy, "main.c")));
			Assert.Contains("The first import", Cvs.Run(copy, root, "log", "main.c"));
		}

		[Fact]
		public void CancelImportsNothing()
		{
			string root;
			string source = NewSource(out root);
			Gui.Answer(Command(source).Run, delegate(Form wizard) {
				Gui.Press(wizard, "Next >");
				Boxes(wizard)[1].Text = root;
				Gui.Press(wizard, "Cancel");
			});
			// Cancelling after the root is filled in must leave no project module under the
			// repository.
			Assert.False(Directory.Exists(Path.Combine(Path.GetDirectoryName(source), "repository/project")));
		}

		[Fact]
		public void EachPageAllowsFinishingOnlyWhenItsFieldsAreFilled()
		{
			// One bag serves all three panels, so each panel reads the same four keys.
			DefaultProperties bag = new DefaultProperties();
			bag.SetProperty("LocalDirectory", "/work/project");
			bag.SetProperty("RemoteModule", "project");
			bag.SetProperty("VendorTag", "vendor");
			bag.SetProperty("ReleaseTag", "release");

			// With every key set, the settings panel can finish. Emptying its last text box blocks
			// finishing.
			ImportSettingsPanel settings = new ImportSettingsPanel();
			settings.CustomizeObject = bag;
			Assert.True(settings.CanFinished);
			Gui.All(settings).OfType<TextBox>().Last().Text = "";
			Assert.False(settings.CanFinished);

			// The remote panel needs only its last box, the root, to be filled. Emptying its first
			// box does not block finishing.
			RemoteSettingsPanel remote = new RemoteSettingsPanel();
			remote.CustomizeObject = bag;
			Assert.False(remote.CanFinished);
			Gui.All(remote).OfType<TextBox>().Last().Text = ":local:/srv/cvsroot";
			Assert.True(remote.CanFinished);
			Gui.All(remote).OfType<TextBox>().First().Text = "";
			Assert.True(remote.CanFinished);

			LogMessagepanel log = new LogMessagepanel();
			log.CustomizeObject = bag;
			Assert.False(log.CanFinished);
			// The log message needs at least two characters: "x" still blocks finishing and "xy"
			// allows it.
			RichTextBox message = Gui.All(log).OfType<RichTextBox>().Single();
			message.Text = "x";
			Assert.False(log.CanFinished);
			message.Text = "xy";
			Assert.True(log.CanFinished);
		}
	}
}

/*
 * Tests the options dialog and its ConnectionOptionsPanel against the stored settings file. The
 * constructor deletes GlobalProperties.xml so that every test starts from the defaults. Shown
 * reads four values: the checkbox, the checked workspace radio buttons, and the selected language
 * and style. Change sets each of them to a value other than the default. Choice finds a combo box
 * by one item it contains.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Core.AddIns.Modules;
using Core.Properties;
using NCvs.Commands;
using NCvs.Gui.Components;
using NCvs.Gui.Dialogs;
using Xunit;

namespace Tests
{
	public class OptionsTests
	{
		public OptionsTests()
		{
			File.Delete(Path.Combine(Cvs.Settings, "GlobalProperties.xml"));
		}

		static ComboBox Choice(Control panel, string item)
		{
			return panel.Controls.OfType<ComboBox>().Single(box => box.Items.Contains(item));
		}

		static object[] Shown(ConnectionOptionsPanel panel)
		{
			return new object[] {
				panel.Controls.OfType<CheckBox>().Single().Checked,
				string.Join(", ", panel.Controls.OfType<GroupBox>().Single().Controls.OfType<RadioButton>().Where(button => button.Checked).Select(button => button.Text)),
				Choice(panel, "English").SelectedItem,
				Choice(panel, "Plain").SelectedItem,
			};
		}

		static void Change(Form dialog)
		{
			ConnectionOptionsPanel panel = dialog.Controls.OfType<Panel>().Single().Controls.OfType<ConnectionOptionsPanel>().Single();
			panel.Controls.OfType<CheckBox>().Single().Checked = false;
			panel.Controls.OfType<GroupBox>().Single().Controls.OfType<RadioButton>().Single(button => button.Text == "SDI Workspace").Checked = true;
			Choice(panel, "English").SelectedIndex = 1;
			Choice(panel, "Plain").SelectedIndex = 1;
		}

		[Fact]
		public void TheOptionsKeepWhatOkSavesAndNotWhatCancelLeaves()
		{
			// A fresh panel shows the defaults: checkbox on, MDI workspace, English, and .NET
			// style.
			Assert.Equal(new object[] { true, "MDI Workspace", "English", ".NET" }, Shown(new ConnectionOptionsPanel()));

			Gui.Answer(new OptionsCommand().Run, delegate(Form dialog) {
				Change(dialog);
				Gui.Press(dialog, "Cancel");
			});
			// Cancel writes nothing, so the settings file still does not exist.
			Assert.False(File.Exists(Path.Combine(Cvs.Settings, "GlobalProperties.xml")));

			Gui.Answer(new OptionsCommand().Run, delegate(Form dialog) {
				Change(dialog);
				Gui.Press(dialog, "Finish");
			});
			// After Finish, a new panel reads the saved values back. Index 1 of the language box
			// is German and index 1 of the style box is Office2000.
			Assert.Equal(new object[] { false, "SDI Workspace", "German", "Office2000" }, Shown(new ConnectionOptionsPanel()));
		}

		[Fact]
		public void AnyOtherLanguageShowsGermanAndNoStyleChoiceKeepsTheStoredStyle()
		{
			// "fr" is not one of the listed languages, and the panel shows it as German.
			GlobalProperties.SetProperty("CoreProperties.UILanguage", "fr");
			GlobalProperties.SetProperty("NCvs.Workspace.UI.IconMenuStyle", IconMenuStyle.Plain);
			ConnectionOptionsPanel panel = new ConnectionOptionsPanel();
			Assert.Equal("German", Choice(panel, "English").SelectedItem);

			// With no style selected, OK keeps the stored Plain style. The language is saved as
			// "de" because German was the language shown.
			Choice(panel, "Plain").SelectedIndex = -1;
			panel.ReceiveDialogMessage(DialogMessage.OK);
			Assert.Equal(IconMenuStyle.Plain, GlobalProperties.GetProperty("NCvs.Workspace.UI.IconMenuStyle"));
			Assert.Equal("de", GlobalProperties.GetProperty("CoreProperties.UILanguage"));
		}
	}
}

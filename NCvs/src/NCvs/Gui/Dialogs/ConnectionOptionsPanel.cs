/*
 * Builds an options page whose controls are filled from global properties when the panel is
 * constructed, and written back to the same property keys when the dialog sends OK. It covers
 * stream compression, workbench layout (MDI, SDI or floating), UI language and icon menu style.
 * Loading and saving must use matching keys and value mappings, so a change on one side needs the
 * same change on the other.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Core.Properties;
using Core.AddIns.Modules;
using NCvs.Gui.Components;

namespace NCvs.Gui.Dialogs
{
	public class ConnectionOptionsPanel : AbstractOptionPanel
	{
		CheckBox checkBox1 = new CheckBox();
		GroupBox groupBox1 = new GroupBox();
		RadioButton radioButton1 = new RadioButton();
		RadioButton radioButton2 = new RadioButton();
		RadioButton radioButton3 = new RadioButton();
		ComboBox comboBox = new ComboBox();
		ComboBox comboBox2 = new ComboBox();
			
		public ConnectionOptionsPanel()
		{
			checkBox1.Location = new System.Drawing.Point(8, 8);
			checkBox1.Text = "Use stream compression";
			// Defaults to true when the key is unset, and is saved under this exact key spelling.
			checkBox1.Checked = GlobalProperties.GetProperty("NCvs.Connection.UseStreamComression", true);
			checkBox1.Size = new System.Drawing.Size(200, 32);
			this.Controls.Add(checkBox1);
			groupBox1.Location = new System.Drawing.Point(8, 48);
			groupBox1.Size = new System.Drawing.Size(140, 80);
			groupBox1.Text = "Workspace Selection";
			this.Controls.Add(groupBox1);
			radioButton1.Text = "MDI Workspace";
			radioButton1.Location = new System.Drawing.Point(8, 12);
			// Each radio button compares the stored layout with its own value, defaulting to MDI,
			// so an unknown stored value leaves all three unchecked.
			radioButton1.Checked = GlobalProperties.GetProperty("NCvs.Workbench.WorkbenchLayout", "MDI")=="MDI";
			groupBox1.Controls.Add(radioButton1);
			radioButton2.Text = "SDI Workspace";
			radioButton2.Checked = GlobalProperties.GetProperty("NCvs.Workbench.WorkbenchLayout", "MDI")=="SDI";
			radioButton2.Location = new System.Drawing.Point(8, 32);
			groupBox1.Controls.Add(radioButton2);
			radioButton3.Text = "Floating Workspace";
			radioButton3.Checked = GlobalProperties.GetProperty("NCvs.Workbench.WorkbenchLayout", "MDI")=="Floating";
			radioButton3.Location = new System.Drawing.Point(8, 52);
			groupBox1.Controls.Add(radioButton3);
			comboBox.Location = new Point(193,45);
			comboBox.Size = new Size(144,21);
			comboBox.Items.Add("English");
			comboBox.Items.Add("German");
			// Only "en" selects English; any other stored language selects German.
			comboBox.SelectedIndex = GlobalProperties.GetProperty("CoreProperties.UILanguage").ToString()=="en" ? 0 : 1;
			this.Controls.Add(comboBox);
			comboBox2.Location = new Point(193,70);
			comboBox2.Size = new Size(144,21);
			comboBox2.Items.Add("Plain");
			comboBox2.Items.Add("Office2000");
			comboBox2.Items.Add(".NET");
			this.Controls.Add(comboBox2);
			// The stored style defaults to DotNet, and Plain, Office2000 and DotNet map to list
			// indexes 0, 1 and 2, matching the switch in ReceiveDialogMessage.
			switch(GlobalProperties.GetProperty("NCvs.Workspace.UI.IconMenuStyle", IconMenuStyle.DotNet))
			{	case IconMenuStyle.Plain:
					comboBox2.SelectedIndex = 0;
					break;
				case IconMenuStyle.Office2000:
					comboBox2.SelectedIndex = 1;
					break;
				case IconMenuStyle.DotNet:
					comboBox2.SelectedIndex = 2;
					break;
			}
			this.Controls.Add(comboBox);
			this.Dock = DockStyle.Fill;
		}

		public override void ReceiveDialogMessage(DialogMessage message) {
			Console.WriteLine(message);
			// Only OK writes anything back; every other message is just printed, so the panel's
			// edits are discarded.
			if(message==DialogMessage.OK) {
				GlobalProperties.SetProperty("NCvs.Connection.UseStreamComression", checkBox1.Checked);
				// Floating takes priority, then MDI, so when no button is checked the layout is
				// saved as SDI.
				GlobalProperties.SetProperty("NCvs.Workbench.WorkbenchLayout", radioButton3.Checked ? "Floating" : radioButton1.Checked ? "MDI" : "SDI");
				GlobalProperties.SetProperty("CoreProperties.UILanguage", comboBox.SelectedIndex==0 ? "en" : "de" );
				// With no item selected (index -1) no case matches, so the stored style stays
				// unchanged.
				switch(comboBox2.SelectedIndex)
				{	case 0:
						GlobalProperties.SetProperty("NCvs.Workspace.UI.IconMenuStyle", IconMenuStyle.Plain);
						break;
					case 1:
						GlobalProperties.SetProperty("NCvs.Workspace.UI.IconMenuStyle", IconMenuStyle.Office2000);
						break;
					case 2:
						GlobalProperties.SetProperty("NCvs.Workspace.UI.IconMenuStyle", IconMenuStyle.DotNet);
						break;
				}
			}
		}
	}
}

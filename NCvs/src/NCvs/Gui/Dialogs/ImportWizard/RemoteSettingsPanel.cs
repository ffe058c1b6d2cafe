/*
 * Wizard page that edits the external shell and CVSROOT held in a shared property bag under the
 * keys ExternalShell and CvsRoot. Assigning CustomizeObject loads both boxes from the bag. When a
 * loaded value differs from the box's current text, TextChanged fires, so CanFinished follows the
 * loaded CVSROOT. Edits go back into the bag only when the page receives OK.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using Core.AddIns.Modules;
using Core.Properties;

using Core.Gui;

using Core.AddIns;

using NCvs.Gui.Dialogs;

namespace NCvs.Gui.Dialogs.ImportWizard
{
	/// <summary>
	/// Wizard page for the external shell and CVSROOT.
	/// </summary>
	public class RemoteSettingsPanel : AbstractOptionPanel
	{
		GroupBox externalShellGroupBox = new GroupBox();
		TextBox externalShellTextBox = new TextBox();
		Button browseExternalShellButton = new Button();

		GroupBox cvsRootGroupBox = new GroupBox();
		TextBox cvsRootTextBox = new TextBox();		

		//we need a remote settings storage	
		IProperties customizer = null;				

		public override object CustomizeObject
		{
			get {
				return customizer;
			}
			set {
				// The cast throws if the assigned object is not an IProperties, and a later OK
				// would then fail on the null bag.
				customizer = (IProperties)value;
				externalShellTextBox.Text  = customizer.GetProperty("ExternalShell", "");
				cvsRootTextBox.Text   = customizer.GetProperty("CvsRoot", "");
			}
		}
		
		public override void ReceiveDialogMessage(DialogMessage message)
		{
			// Both values go back to the bag only on OK.
			if (message == DialogMessage.OK)
			{
				customizer.SetProperty("ExternalShell" ,this.externalShellTextBox.Text);
				customizer.SetProperty("CvsRoot"   ,this.cvsRootTextBox.Text);
			}
		}

	

		public RemoteSettingsPanel()
		{
			// CanFinished stays false until ChangeEvent sees text in the CVSROOT box.
			CanFinished = false;
			this.Size = new System.Drawing.Size(500, 300);

			// externalShellGroupBox
		
			this.externalShellGroupBox.Text = "External Shell (only for ext CVSROOT):";
			this.externalShellGroupBox.Location = new Point(4, 8);
			// The group is inset 4 pixels on each side of the 500-wide panel, so it is 492 wide.
			this.externalShellGroupBox.Width = this.Width - 8;
			this.externalShellGroupBox.Height = 46;
			this.externalShellGroupBox.Anchor = (AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top );

			this.Controls.Add(this.externalShellGroupBox);

			// externalShellTextBox

			this.externalShellTextBox.Location = new Point(4, 16);
			// Leaves 42 pixels on the right for the "..." button, matching the import settings
			// page layout.
			this.externalShellTextBox.Width = this.externalShellGroupBox.Width - 38 - 4;
			this.externalShellTextBox.Height = 24;
			this.externalShellTextBox.Anchor = (AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top);
			// Shell edits also run the handler, but the result still depends only on the CVSROOT
			// box.
			this.externalShellTextBox.TextChanged += new EventHandler(ChangeEvent);

			this.externalShellGroupBox.Controls.Add(this.externalShellTextBox);

			// browseExternalShellButton

			this.browseExternalShellButton.Text = "...";
			// With a 492-wide group the button starts at x = 458 and ends at 486. That leaves a 6
			// pixel right margin, and it stays there because it is anchored right.
			this.browseExternalShellButton.Location  = new Point(this.externalShellGroupBox.Width - 34, 16);
			this.browseExternalShellButton.Width  = 28;
			this.browseExternalShellButton.Height = 20;
			this.browseExternalShellButton.Anchor = (AnchorStyles.Right | AnchorStyles.Top);	
		
			this.externalShellGroupBox.Controls.Add(this.browseExternalShellButton);

			// cvsRootGroupBox

			this.cvsRootGroupBox.Text = "Enter the CVSROOT:";
			// It sits 4 pixels below the shell group, so with that group at y = 8 and 46 high it
			// starts at y = 58.
			this.cvsRootGroupBox.Location = new Point(4, this.externalShellGroupBox.Bounds.Bottom + 4);
			this.cvsRootGroupBox.Width = this.Width - 8;
			this.cvsRootGroupBox.Height = 46;
			this.cvsRootGroupBox.Anchor = (AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top);	

			this.Controls.Add(this.cvsRootGroupBox);	

			
			// cvsRootTextBox

			this.cvsRootTextBox.Location = new Point(4, 16);
			// A 492-wide group gives a 484-wide box, leaving 4 pixels on each side.
			this.cvsRootTextBox.Width = this.cvsRootGroupBox.Width - 8 ;
			this.cvsRootTextBox.Height = 24;
			this.cvsRootTextBox.Anchor = (AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top);
			this.cvsRootTextBox.TextChanged += new EventHandler(ChangeEvent);

			this.cvsRootGroupBox.Controls.Add(this.cvsRootTextBox);

		}




		#region Event handlers
	
		private void ChangeEvent(object sender, EventArgs e) 
		{
			// The CVSROOT must be non-empty to finish; the shell is only for ext roots.
			CanFinished = (   this.cvsRootTextBox.Text.Length > 0
				);						
		}
		#endregion	
	}
}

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
	/// Wizard page for the external shell and CVSROOT, despite the field names borrowed from the
	/// local folder page.
	/// </summary>
	public class RemoteSettingsPanel : AbstractOptionPanel
	{
		GroupBox localImportFolderGroupBox = new GroupBox();
		TextBox localImportFolderTextBox = new TextBox();
		Button browseLocalImportFolderButton = new Button();

		GroupBox remoteModuleNameGroupBox = new GroupBox();
		TextBox remoteModuleNameTextBox = new TextBox();		

		//we need a remote settings storage	
		IProperties customizer = null;				

		public override object CustomizeObject
		{
			get {
				return customizer;
			}
			set {
				customizer = (IProperties)value;
				// The box named for the local folder holds the external shell, and the module box
				// holds the CVSROOT.
				localImportFolderTextBox.Text  = customizer.GetProperty("ExternalShell", "");
				remoteModuleNameTextBox.Text   = customizer.GetProperty("CvsRoot", "");
			}
		}
		
		public override void ReceiveDialogMessage(DialogMessage message)
		{
			// Both values go back to the bag only on OK.
			if (message == DialogMessage.OK)
			{
				customizer.SetProperty("ExternalShell" ,this.localImportFolderTextBox.Text);
				customizer.SetProperty("CvsRoot"   ,this.remoteModuleNameTextBox.Text);
			}
		}

	

		public RemoteSettingsPanel()
		{
			CanFinished = false;
			this.Size = new System.Drawing.Size(500, 300);

			// localImportFolderGroupBox
		
			this.localImportFolderGroupBox.Text = "External Shell (only for ext CVSROOT):";
			this.localImportFolderGroupBox.Location = new Point(4, 8);
			this.localImportFolderGroupBox.Width = this.Width - 8;
			this.localImportFolderGroupBox.Height = 46;
			this.localImportFolderGroupBox.Anchor = (AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top );

			this.Controls.Add(this.localImportFolderGroupBox);

			// localImportFolderTextBox

			this.localImportFolderTextBox.Location = new Point(4, 16);
			// Leaves 42 pixels on the right for the "..." button, matching the import settings
			// page layout.
			this.localImportFolderTextBox.Width = this.localImportFolderGroupBox.Width - 38 - 4;
			this.localImportFolderTextBox.Height = 24;
			this.localImportFolderTextBox.Anchor = (AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top);
			this.localImportFolderTextBox.TextChanged += new EventHandler(ChangeEvent);

			this.localImportFolderGroupBox.Controls.Add(this.localImportFolderTextBox);

			// browseLocalImportFolderButton

			this.browseLocalImportFolderButton.Text = "...";
			this.browseLocalImportFolderButton.Location  = new Point(this.localImportFolderGroupBox.Width - 34, 16);
			this.browseLocalImportFolderButton.Width  = 28;
			this.browseLocalImportFolderButton.Height = 20;
			this.browseLocalImportFolderButton.Anchor = (AnchorStyles.Right | AnchorStyles.Top);	
		
			this.localImportFolderGroupBox.Controls.Add(this.browseLocalImportFolderButton);

			// remoteModuleNameGroupBox

			this.remoteModuleNameGroupBox.Text = "Enter the CVSROOT:";
			this.remoteModuleNameGroupBox.Location = new Point(4, this.localImportFolderGroupBox.Bounds.Bottom + 4);
			this.remoteModuleNameGroupBox.Width = this.Width - 8;
			this.remoteModuleNameGroupBox.Height = 46;
			this.remoteModuleNameGroupBox.Anchor = (AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top);	

			this.Controls.Add(this.remoteModuleNameGroupBox);	

			
			// remoteModuleNameTextBox

			this.remoteModuleNameTextBox.Location = new Point(4, 16);
			this.remoteModuleNameTextBox.Width = this.remoteModuleNameGroupBox.Width - 8 ;
			this.remoteModuleNameTextBox.Height = 24;
			this.remoteModuleNameTextBox.Anchor = (AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top);
			this.remoteModuleNameTextBox.TextChanged += new EventHandler(ChangeEvent);

			this.remoteModuleNameGroupBox.Controls.Add(this.remoteModuleNameTextBox);

		}




		#region Event handlers
	
		private void ChangeEvent(object sender, EventArgs e) 
		{
			// The CVSROOT must be non-empty to finish; the shell is only for ext roots.
			CanFinished = (   this.remoteModuleNameTextBox.Text.Length > 0
				);						
		}
		#endregion	
	}
}

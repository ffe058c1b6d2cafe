/*
 * Holds the settings for importing a local folder: a plain settings holder and a wizard page that
 * edits them. The page copies the local folder, remote module, vendor tag and release tag from a
 * shared property set when CustomizeObject is assigned, and shows them in four text boxes. It
 * writes them back under the same keys only when the dialog reports OK. Every text change
 * recomputes CanFinished, which is true only while all four boxes are non-empty. CustomizeObject
 * must be assigned before OK arrives, because the write-back uses the stored property set.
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
	/// Plain settings holder. Apart from the constructor, which derives the module name, every
	/// property reads or writes its field without checks, so null or empty values pass straight
	/// through.
	/// </summary>
	public class ImportCustomizer
	{
		public string RemoteRepository
		{
			get
			{
				return remoteRepository;
			}
			set	
			{
				remoteRepository = value;
			}
		}

		public string LogMessage
		{
			get
			{
				return logMessage;
			}
			set	
			{
				logMessage = value;
			}
		}

		public string VendorTag
		{
			get
			{
				return vendorTag;
			}
			set	
			{
				vendorTag = value;
			}
		}

		public string ReleaseTag
		{
			get
			{
				return releaseTag;
			}
			set	
			{
				releaseTag = value;
			}
		}

		public string RemoteModule
		{
			get
			{
				return remoteModule;
			}
			set	
			{
				remoteModule = value;
			}
		}

		public string LocalDirectory
		{
			get
			{
				return localDirectory;
			}
			set	
			{
				localDirectory = value;
			}
		}

		private string logMessage = "";
		/// <summary>
		/// Vendor and release tags start with fixed defaults, while the module name and local
		/// directory stay null until the constructor fills them.
		/// </summary>
		private string vendorTag = "initial vendor";
		private string releaseTag = "initial release";
		private string remoteModule = null;
		private string localDirectory = null;
		private string remoteRepository = "";


		//constructor
		public ImportCustomizer(string localDirectory)
		{
			this.localDirectory = localDirectory;
			// The module name defaults to the last path segment. For C:\work\proj it is proj, a
			// path ending in a separator gives an empty string, and a null path gives null.
			this.remoteModule = System.IO.Path.GetFileName(localDirectory);
			
		}
	}

	public class ImportSettingsPanel : AbstractOptionPanel
	{
		GroupBox localImportFolderGroupBox = new GroupBox();
		TextBox localImportFolderTextBox = new TextBox();
		Button browseLocalImportFolderButton = new Button();

		GroupBox remoteModuleNameGroupBox = new GroupBox();
		TextBox remoteModuleNameTextBox = new TextBox();


		GroupBox initialTagsGroupBox = new GroupBox();
		Label vendorTagLabel = new Label();
		Label relaseTagLabel = new Label();
		TextBox initialVendorTagTextBox = new TextBox();
		TextBox initialReleaseTagTextBox = new TextBox();

	

		//we need a remote settings storage	
		IProperties customizer = null;


		/// <summary>
		/// The setter casts to IProperties, so any other type throws InvalidCastException. Missing
		/// keys show as empty text. Assigning a box's text raises TextChanged when the text
		/// differs, which reruns ChangeEvent and updates CanFinished.
		/// </summary>
		public override object CustomizeObject
		{
			get {
				return customizer;
			}
			set {
				customizer = (IProperties)value;
				localImportFolderTextBox.Text  = customizer.GetProperty("LocalDirectory", "");
				remoteModuleNameTextBox.Text   = customizer.GetProperty("RemoteModule", "");
				initialVendorTagTextBox.Text   = customizer.GetProperty("VendorTag", "");
				initialReleaseTagTextBox.Text  = customizer.GetProperty("ReleaseTag", "");
			}
		}
		
		/// <summary>
		/// Only OK copies the four texts back, under the same keys the setter reads. Any other
		/// message leaves the property set as it was, so cancelled edits are dropped.
		/// </summary>
		public override void ReceiveDialogMessage(DialogMessage message)
		{
			if (message == DialogMessage.OK)
			{
				customizer.SetProperty("LocalDirectory" ,this.localImportFolderTextBox.Text);
				customizer.SetProperty("RemoteModule"   ,this.remoteModuleNameTextBox.Text);
				customizer.SetProperty("VendorTag"      ,this.initialVendorTagTextBox.Text);
				customizer.SetProperty("ReleaseTag"     ,this.initialReleaseTagTextBox.Text);
			}
		}
		
		public ImportSettingsPanel()
		{
			// The page starts as not finishable, and only ChangeEvent can turn it on.
			CanFinished = false;
			// The layout below is derived from this size: each group is 500 - 8 = 492 wide, which
			// leaves a 4 px margin on each side.
			this.Size = new System.Drawing.Size(500, 300);

			// localImportFolderGroupBox

			this.localImportFolderGroupBox.Text = "Local folder to import:";
			this.localImportFolderGroupBox.Location = new Point(4, 8);
			this.localImportFolderGroupBox.Width = this.Width - 8;
			this.localImportFolderGroupBox.Height = 46;
			this.localImportFolderGroupBox.Anchor = (AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top);

			this.Controls.Add(this.localImportFolderGroupBox);

			// localImportFolderTextBox

			this.localImportFolderTextBox.Location = new Point(4, 16);
			// This leaves room for the browse button: 492 - 38 - 4 = 450 wide starting at x 4, so
			// it ends at 454, 4 px before the button.
			this.localImportFolderTextBox.Width = this.localImportFolderGroupBox.Width - 38 - 4;
			this.localImportFolderTextBox.Height = 24;
			this.localImportFolderTextBox.Anchor = (AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top);

			this.localImportFolderGroupBox.Controls.Add(this.localImportFolderTextBox);

			// browseLocalImportFolderButton

			this.browseLocalImportFolderButton.Text = "...";
			// The button sits 34 px from the group's right edge (492 - 34 = 458) and is 28 wide,
			// so it ends 6 px inside. Because it is anchored right only, it slides when the group
			// resizes while the text box stretches.
			this.browseLocalImportFolderButton.Location  = new Point(this.localImportFolderGroupBox.Width - 34, 16);
			this.browseLocalImportFolderButton.Width  = 28;
			this.browseLocalImportFolderButton.Height = 20;
			this.browseLocalImportFolderButton.Anchor = (AnchorStyles.Right | AnchorStyles.Top);	
		
			this.localImportFolderGroupBox.Controls.Add(this.browseLocalImportFolderButton);

			// remoteModuleNameGroupBox

			this.remoteModuleNameGroupBox.Text = "Select module name and path on the remote server:";
			// This group is stacked 4 px below the first one: 8 + 46 + 4 = 58. Bounds.Bottom is
			// read from the first group's final location and height, so those assignments must
			// come first.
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

			this.remoteModuleNameGroupBox.Controls.Add(this.remoteModuleNameTextBox);

			// initialTagsGroupBox

			this.initialTagsGroupBox.Text = "Initial vendor and release tags:";
			// Likewise 58 + 46 + 4 = 108. With its 72 px height the group ends at 180, enough for
			// two rows at y 18 and 42.
			this.initialTagsGroupBox.Location = new Point(4, this.remoteModuleNameGroupBox.Bounds.Bottom + 4);
			this.initialTagsGroupBox.Width = this.Width - 8;
			this.initialTagsGroupBox.Height = 72;
			this.initialTagsGroupBox.Anchor = (AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top);

			this.Controls.Add(this.initialTagsGroupBox);

			// vendorTagLabel

			this.vendorTagLabel.Text = "Vendor tag :";
			this.vendorTagLabel.Location = new Point(4, 18);
			this.vendorTagLabel.Width = 90;
			this.vendorTagLabel.Height = 16;
			this.vendorTagLabel.Anchor = (AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top);

			this.initialTagsGroupBox.Controls.Add(this.vendorTagLabel);

			// initialVendorTagTextBox

			this.initialVendorTagTextBox.Location = new Point(98, 16);
			// The tag boxes start at x 98, to the right of the 90 px labels, and take the rest of
			// the group: 492 - 102 = 390 wide, ending 4 px short of the edge.
			this.initialVendorTagTextBox.Width = this.initialTagsGroupBox.Width - 102;
			this.initialVendorTagTextBox.Height = 16 ;
			this.initialVendorTagTextBox.Anchor = (AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top);

			this.initialTagsGroupBox.Controls.Add(this.initialVendorTagTextBox);

			// relaseTagLabel

			this.relaseTagLabel.Text = "Release tag :";
			this.relaseTagLabel.Location = new Point(4, 42);
			this.relaseTagLabel.Width = 90;
			this.relaseTagLabel.Height = 16;
			this.relaseTagLabel.Anchor = (AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top);

			this.initialTagsGroupBox.Controls.Add(this.relaseTagLabel);

			// initialReleaseTagBox

			this.initialReleaseTagTextBox.Location = new Point(98, 40);
			this.initialReleaseTagTextBox.Width = this.initialTagsGroupBox.Width - 102 ;
			this.initialReleaseTagTextBox.Height = 16;
			this.initialReleaseTagTextBox.Anchor = (AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top);

			this.initialTagsGroupBox.Controls.Add(this.initialReleaseTagTextBox);

	
			// changes
			this.localImportFolderTextBox.TextChanged += new EventHandler(this.ChangeEvent);
			// All four boxes share one handler, so a change in any of them re-evaluates the whole
			// finish condition.
			this.remoteModuleNameTextBox.TextChanged += new EventHandler(this.ChangeEvent);
			this.initialVendorTagTextBox.TextChanged += new EventHandler(this.ChangeEvent);
			this.initialReleaseTagTextBox.TextChanged += new EventHandler(this.ChangeEvent);
		}





		#region Event handlers
	
		private void ChangeEvent(object sender, EventArgs e) 
		{
			// Finishing needs every field to be non-empty, and whitespace counts as content. For
			// example, clearing the vendor tag makes CanFinished false until something is typed
			// back in.
			CanFinished = (  this.initialVendorTagTextBox.Text.Length > 0
				&& this.initialReleaseTagTextBox.Text.Length > 0
				&& this.remoteModuleNameTextBox.Text.Length > 0
				&& this.localImportFolderTextBox.Text.Length > 0
				);						
		}
		#endregion	
	}
}

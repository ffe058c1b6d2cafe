/*
 * A wizard page for the import log message. It loads the text from the shared property set under
 * LogMessage, lets the user edit it in a rich text box, and writes it back only on OK. CanFinished
 * follows the text length after every change.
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
	public class LogMessagepanel : AbstractOptionPanel
	{
		//create components
		private GroupBox groupBox = new GroupBox();
		private RichTextBox rtb = new RichTextBox();

		IProperties customizer = null;


		public override object CustomizeObject
		{
			get {
				return customizer;
			}
			set {
				customizer = (IProperties)value;
				
				rtb.Text = customizer.GetProperty("LogMessage", "");
				// TextChanged fires only when the text actually changes, so the check is run here
				// directly; its null arguments are never read.
				this.ChangeEvent(null, null);
			}
		}
		
		public override void ReceiveDialogMessage(DialogMessage message)
		{
			if (message == DialogMessage.OK)
			{
				customizer.SetProperty("LogMessage", rtb.Text);
			}
		}





		public LogMessagepanel()
		{

			CanFinished = false;

			// groupBox
			this.groupBox.Text = "Enter Log Message";
			this.groupBox.Location = new Point(4, 8);
			this.groupBox.Width = this.Width - 8;
			// The group fills the panel at its size at construction, minus margins. Anchoring to
			// all four sides keeps it resizing with the panel afterwards.
			this.groupBox.Height = (this.Height - 8 - 4) ;
			this.groupBox.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top);

			this.Controls.Add(this.groupBox);

			//TextBox
			this.rtb.TextChanged += new EventHandler(ChangeEvent);
			this.rtb.Dock = System.Windows.Forms.DockStyle.Fill;

			this.groupBox.Controls.Add(this.rtb);

		}




		#region Event handlers
	
		private void ChangeEvent(object sender, EventArgs e) 
		{
			// At least two characters are needed, so a one-letter message leaves CanFinished
			// false.
			CanFinished = (rtb.Text.Length > 1 );						

		}
		#endregion	
	}
}

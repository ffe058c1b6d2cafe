/*
 * The constructor lays out the page area and four buttons, then builds one page for each child of
 * the node, hands each page the customizer, subscribes to its CanFinishedChanged and shows the
 * first page. Back and Next move current by one through ShowPage, which swaps the shown page and
 * refreshes the buttons. The button states depend on current being set first.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using Core.AddIns;
using Core.AddIns.Modules;

namespace NCvs.Gui.Dialogs
{
	/// <summary>
	/// Shows, one page at a time, the panels that an add-in tree node lists, each handed the same
	/// customizer. Finish is allowed while every page allows it; it sends DialogMessage.OK to every
	/// page and closes with OK. Cancel closes with Cancel and sends nothing.
	/// </summary>
	public class WizardDialog : Form
	{
		ArrayList pages;
		int current;
		Panel pagePanel = new Panel();
		Button backButton = new Button();
		Button nextButton = new Button();
		Button finishButton = new Button();
		Button cancelButton = new Button();

		public WizardDialog(string title, object customizer, AddInTreeNode node)
		{
			Text = title;
			ClientSize = new Size(508, 344);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;

			pagePanel.Bounds = new Rectangle(4, 4, 500, 300);
			pagePanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			Controls.Add(pagePanel);
			AddButton(backButton, "< Back", 184, new EventHandler(Back));
			AddButton(nextButton, "Next >", 264, new EventHandler(Next));
			AddButton(finishButton, "Finish", 344, new EventHandler(Finish));
			AddButton(cancelButton, "Cancel", 424, null);
			cancelButton.DialogResult = DialogResult.Cancel;
			CancelButton = cancelButton;

			// Every child that the node lists must be an AbstractOptionPanel, or the casts below
			// throw. The node must also list at least one, since ShowPage(0) indexes the list.
			pages = node.BuildChildItems(this);
			foreach (AbstractOptionPanel page in pages) {
				page.CustomizeObject = customizer;
				page.CanFinishedChanged += new EventHandler(UpdateButtons);
			}
			ShowPage(0);
		}

		void AddButton(Button button, string text, int x, EventHandler click)
		{
			button.Text = text;
			button.Bounds = new Rectangle(x, 312, 76, 24);
			button.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			if (click != null) button.Click += click;
			Controls.Add(button);
		}

		void ShowPage(int index)
		{
			current = index;
			AbstractOptionPanel page = (AbstractOptionPanel)pages[index];
			page.Dock = DockStyle.Fill;
			// Clearing detaches the old page without disposing it, so a page keeps what was
			// entered in it when the user comes back to it.
			pagePanel.Controls.Clear();
			pagePanel.Controls.Add(page);
			UpdateButtons(this, EventArgs.Empty);
		}

		void UpdateButtons(object sender, EventArgs e)
		{
			// With three pages at index 2, Back is enabled and Next is disabled, so the buttons
			// never let current leave the list.
			backButton.Enabled = current > 0;
			nextButton.Enabled = current < pages.Count - 1;
			finishButton.Enabled = true;
			foreach (AbstractOptionPanel page in pages)
				finishButton.Enabled &= page.CanFinished;
		}

		void Back(object sender, EventArgs e)
		{
			ShowPage(current - 1);
		}

		void Next(object sender, EventArgs e)
		{
			ShowPage(current + 1);
		}

		void Finish(object sender, EventArgs e)
		{
			foreach (AbstractOptionPanel page in pages)
				page.ReceiveDialogMessage(DialogMessage.OK);
			DialogResult = DialogResult.OK;
		}
	}
}

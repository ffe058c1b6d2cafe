using System;
using System.Windows.Forms;

using TorveLix.Alexandria.Resource;
using TorveLix.Alexandria.UI.Dock;
using TorveLix.Alexandria.UI.Tab;

namespace TorveLix.Alexandria.Example {
	/// <summary>
	/// The library's example: a tab control above a dock server. A click on a flap shows its page,
	/// a shift-click adds it to the selection or takes it out.
	/// </summary>
	public class Example : Form {
		public Example() {
			Text = "TorveLix.Alexandria";
			ClientSize = new System.Drawing.Size(640, 480);

			AxTabControl tabControl = new AxTabControl();
			tabControl.Dock = DockStyle.Top;
			tabControl.Height = 200;
			tabControl.TabPages.Add(new AxTabPage(NewLabel("The pinned page"), AxResources.Instance.Image.UI.Dock.Img_12_pin, "Pinned"));
			for (int i = 1; i <= 8; i++)
				tabControl.TabPages.Add(new AxTabPage(NewLabel("Page " + i), "A page with a rather long title, number " + i));
			tabControl.SelectedTab = tabControl.TabPages[0];

			AxDockServer dockServer = new AxDockServer();
			dockServer.Dock = DockStyle.Fill;
			dockServer.getDockVoid().AddDockClient(new AxDockClient[] { NewClient("Explorer"), NewClient("Classes") }, DockStyle.Left);
			dockServer.getDockVoid().AddDockClient(new AxDockClient[] { NewClient("Output") }, DockStyle.Bottom);

			Controls.Add(dockServer);
			Controls.Add(tabControl);
		}

		static Label NewLabel(string text) {
			Label label = new Label();
			label.Text = text;
			return label;
		}

		static AxDockClient NewClient(string name) {
			AxDockClient client = new AxDockClient();
			client.Name = name;
			return client;
		}

		[STAThread]
		public static void Main() {
			Application.Run(new Example());
		}
	}
}

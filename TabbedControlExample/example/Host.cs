using System;
using System.Windows.Forms;

using Core.Gui;

namespace HostExample
{
	/// <summary>
	/// Does the host's part for the display binding: given a file, or a language and a text, it
	/// asks the binding whether it takes them, and shows the content's Control in a window.
	/// </summary>
	public class Host
	{
		[STAThread]
		public static int Main(string[] args)
		{
			TabbedControlExample.TabbedControlExample binding = new TabbedControlExample.TabbedControlExample();
			IWindowContent content;
			if (args.Length == 1 && binding.CanCreateContentForFile(args[0])) {
				content = binding.CreateContentForFile(args[0]);
			} else if (args.Length == 2 && binding.CanCreateContentForLanguage(args[0])) {
				content = binding.CreateContentForLanguage(args[0], args[1]);
			} else {
				Console.Error.WriteLine("The display binding does not take " + string.Join(" ", args) + " (usage: HostExample.exe FILE | HostExample.exe LANGUAGE TEXT)");
				return 1;
			}
			Form window = new Form();
			window.Text = string.Join(" ", args);
			window.ClientSize = new System.Drawing.Size(640, 480);
			content.Control.Dock = DockStyle.Fill;
			window.Controls.Add(content.Control);
			Application.Run(window);
			return 0;
		}
	}
}

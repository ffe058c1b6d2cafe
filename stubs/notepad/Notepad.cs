// Stand-in for Windows' notepad.exe, which NCvs starts to view a file (through the script
// notepad.exe beside this file): a window that shows the text of the file it is given. As
// notepad does, it takes its whole command line, spaces included, as the file's name.
using System;
using System.IO;
using System.Windows.Forms;

public class Notepad
{
	[STAThread]
	public static void Main(string[] args)
	{
		string fileName = string.Join(" ", args);
		Form window = new Form();
		window.Text = Path.GetFileName(fileName) + " - Notepad";
		TextBox text = new TextBox();
		text.Multiline = true;
		text.ScrollBars = ScrollBars.Both;
		text.Dock = DockStyle.Fill;
		text.Text = File.ReadAllText(fileName);
		window.Controls.Add(text);
		Application.Run(window);
	}
}

/*
 * Tests the TabbedControlExample binding: which file names and language names it accepts, and the
 * content it builds. For a .cs file the content is a TabControl with tabs at the bottom, holding a
 * Source page whose single control has the file's text and a MyOtherView page.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Core.Gui;
using Xunit;

namespace Tests
{
	public class TabbedControlExampleTests
	{
		[Fact]
		public void TheContentOfACsFileIsATabControlWithTheSourceAndAnotherView()
		{
			string file = Path.Combine(Cvs.NewFolder(), "Hello.cs");
			File.WriteAllText(file, "class Hello {}\n");
			TabbedControlExample.TabbedControlExample binding = new TabbedControlExample.TabbedControlExample();
			Assert.True(binding.CanCreateContentForFile(file));

			IWindowContent content = binding.CreateContentForFile(file);
			TabControl tabs = Assert.IsType<TabControl>(content.Control);
			Assert.Equal(TabAlignment.Bottom, tabs.Alignment);
			Assert.Equal(new[] { "Source", "MyOtherView" }, tabs.TabPages.Cast<TabPage>().Select(page => page.Text));
			Assert.Equal("class Hello {}\n", tabs.TabPages[0].Controls.Cast<Control>().Single().Text);

			string other = Path.Combine(Path.GetDirectoryName(file), "Other.cs");
			File.WriteAllText(other, "class Other {}\n");
			TabControl otherTabs = Assert.IsType<TabControl>(binding.CreateContentForFile(other).Control);
			// Building content for a second file adds no page to the first TabControl, and each
			// control shows its own file's text.
			Assert.Equal(2, tabs.TabPages.Count);
			Assert.Equal("class Other {}\n", otherTabs.TabPages[0].Controls.Cast<Control>().Single().Text);
		}

		[Fact]
		public void OnlyLowerCaseCsFilesAndCSharpAreTaken()
		{
			TabbedControlExample.TabbedControlExample binding = new TabbedControlExample.TabbedControlExample();
			// The checks are case-sensitive: ".CS" and "c#" are refused while ".cs" and "C#" are
			// accepted.
			Assert.False(binding.CanCreateContentForFile("Hello.CS"));
			Assert.False(binding.CanCreateContentForFile("Hello.txt"));
			Assert.True(binding.CanCreateContentForLanguage("C#"));
			Assert.False(binding.CanCreateContentForLanguage("c#"));
		}
	}
}

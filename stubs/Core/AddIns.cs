// Stand-in for the add-in tree of the Core framework that NCvs is built on. It reads every
// *.addin file beside the program and builds, for a path they name, menu items that run
// commands and instances of the classes that the path lists.
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Core.Gui.Creators;

namespace Core.AddIns
{
	/// <summary>
	/// A control whose state decides which of its menu items show.
	/// </summary>
	public interface IOwnerState
	{
		Enum InternalState { get; }
	}

	public class AddInTreeSingleton
	{
		static AddInTree addInTree;

		public static AddInTree AddInTree {
			get {
				if (addInTree == null) addInTree = new AddInTree(AppDomain.CurrentDomain.BaseDirectory);
				return addInTree;
			}
		}
	}

	public class AddInTree
	{
		Hashtable nodes = new Hashtable();

		public AddInTree(string directory)
		{
			foreach (string file in Directory.GetFiles(directory, "*.addin")) {
				XmlDocument addIn = new XmlDocument();
				addIn.Load(file);
				foreach (XmlElement path in addIn.DocumentElement.SelectNodes("Path"))
					nodes[path.GetAttribute("name")] = new AddInTreeNode(path);
			}
		}

		public AddInTreeNode GetTreeNode(string path)
		{
			AddInTreeNode node = (AddInTreeNode)nodes[path];
			if (node == null) throw new ArgumentException("No add-in file names the path " + path);
			return node;
		}
	}

	public class AddInTreeNode
	{
		XmlElement element;

		internal AddInTreeNode(XmlElement element)
		{
			this.element = element;
		}

		/// <summary>
		/// One item for each child: a MenuItem element gives a menu item (its own children give a
		/// submenu) whose click runs the command its class attribute names, with the owner; with a
		/// state attribute it shows only while the owner is in that state. Any other element gives
		/// a new instance of its class.
		/// </summary>
		public ArrayList BuildChildItems(object owner)
		{
			ArrayList items = new ArrayList();
			foreach (XmlNode child in element.ChildNodes) {
				XmlElement codon = child as XmlElement;
				if (codon == null) continue;
				if (codon.Name == "MenuItem")
					items.Add(BuildMenuItem(codon, owner));
				else
					items.Add(Activator.CreateInstance(Type.GetType(codon.GetAttribute("class"), true)));
			}
			return items;
		}

		static MenuItem BuildMenuItem(XmlElement codon, object owner)
		{
			MenuItem item = new MenuItem(codon.GetAttribute("label"));
			item.MenuItems.AddRange((MenuItem[])new AddInTreeNode(codon).BuildChildItems(owner).ToArray(typeof(MenuItem)));
			string command = codon.GetAttribute("class");
			if (command != "") item.Click += delegate { RunCommand(command, owner); };
			string state = codon.GetAttribute("state");
			if (state != "") item.Visible = owner is IOwnerState && ((IOwnerState)owner).InternalState.ToString() == state;
			return item;
		}

		static void RunCommand(string type, object owner)
		{
			AbstractCommand command = (AbstractCommand)Activator.CreateInstance(Type.GetType(type, true));
			if (command is AbstractMenuCommand) ((AbstractMenuCommand)command).Owner = owner;
			command.Run();
		}
	}
}

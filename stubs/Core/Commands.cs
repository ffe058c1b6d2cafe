// Stand-in for the command classes of the Core framework that NCvs is built on.
namespace Core.Gui.Creators
{
	public abstract class AbstractCommand
	{
		public abstract void Run();
	}

	/// <summary>
	/// A command run from a menu; Owner is the control whose menu it is.
	/// </summary>
	public abstract class AbstractMenuCommand : AbstractCommand
	{
		object owner;

		public object Owner {
			get { return owner; }
			set { owner = value; }
		}
	}
}

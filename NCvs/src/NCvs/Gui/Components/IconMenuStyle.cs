namespace NCvs.Gui.Components
{
	/// <summary>
	/// How menus draw their icons.
	/// </summary>
	public enum IconMenuStyle
	{
		Plain,
		Office2000,
		DotNet,
	}
}

/*
 * Defines two window display options with explicit values, so hidden is 2 and normal is 1 despite
 * hidden being declared first.
 */
namespace HelperServices
{
	public enum ShowWindowOption
	{
		hidden = 2,

		normal = 1
	}
}

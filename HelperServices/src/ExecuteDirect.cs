/*
 * Declares a public class ExecuteDirect with no fields, methods or other members.
 */
namespace HelperServices
{
	public class ExecuteDirect
	{
	}
}

/*
 * Defines only a public parameterless constructor, with no state or behaviour.
 */
namespace renviTor
{
	public class CPathInfo
	{
		public CPathInfo()
		{
		}
	}
}

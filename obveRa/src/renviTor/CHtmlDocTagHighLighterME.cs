/*
 * Defines only a public parameterless constructor, with no state or behaviour.
 */
namespace renviTor
{
	public class CHtmlDocTagHighLighterME
	{
		public CHtmlDocTagHighLighterME()
		{
		}
	}
}

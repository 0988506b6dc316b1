/*
 * A state, held as a name and an abbreviation.
 */
namespace LanriZo.Domain
{
	public class State
	{
		public string Name { get; set; }

		public string Abbreviation { get; set; }
	}
}

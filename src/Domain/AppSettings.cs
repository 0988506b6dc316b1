/*
 * Settings object with a single boolean, FirstLogin, and no behavior.
 */
namespace LanriZo.Domain
{
	public class AppSettings
	{
		public bool FirstLogin{get;set;}
	}
}

/*
 * Enumerations shared across the app. ConstantType picks the service base URL that is passed to
 * Constants.getUrl.
 */
using Xamarin.Forms;
using LanriZo.Plumbing.DependendyStructs;

namespace LanriZo.Plumbing
{
	public enum ConstantType {
		Agent,
		Partner,
		Payment,
		Client
    }

	public enum ReturnButtonType {
		None,
		Next,
		Go,
		Done,
		Send
    }

	public enum VideoState {
		STOP,       
		RESTART,    
		PAUSE,    
		PLAY,     
		ENDED,   
		NONE 
    }
}

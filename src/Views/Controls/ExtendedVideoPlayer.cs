using LanriZo.Plumbing;
using Xamarin.Forms;

namespace LanriZo.Views.Controls
{
	/// <summary>
	/// Holds the player state the pages set and read; the platform renderer plays the file.
	/// </summary>
	public class ExtendedVideoPlayer : View
	{
		public VideoState PlayerAction { get; set; }

		public double Seek { get; set; }

		public bool FullScreen { get; set; }

		public bool AutoPlay { get; set; }

		public string FileSource { get; set; }

		public bool setOntop { get; set; }

		public bool AddVideoController { get; set; }
	}
}

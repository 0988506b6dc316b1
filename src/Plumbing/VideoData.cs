/*
 * Holds a playback position, duration and state, compared by value: two instances are equal when
 * all three match exactly. The hash code comes from the ToString text, so equal instances hash
 * alike.
 */
namespace LanriZo.Plumbing
{
    public class VideoData
    {
        public VideoData()
        {
        }

		public double At { get; set; }

		public double Duration { get; set; }

		public VideoState State { get; set; }

		public override bool Equals(object obj)
		{
			var videoData = obj as VideoData;
			if (videoData == null)
			{
				return false;
			}

			if (videoData.At == this.At &&
			    videoData.Duration == this.Duration &&
			    this.State == videoData.State)
			{
				return true;
			}

			return false;
		}

		public override string ToString()
		{
			return string.Format("[VideoData: At={0}, Duration={1}, State={2}]", this.At, this.Duration, this.State);
		}

		public override int GetHashCode()
		{
			return this.ToString().GetHashCode();
		}
		
    }
}

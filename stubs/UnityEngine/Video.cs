// Stand-in for UnityEngine.Video.VideoPlayer: records the url and Play; the host ends the clip.
// It decodes and shows nothing.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Video
{
	public class VideoPlayer : Behaviour
	{
		public delegate void EventHandler(VideoPlayer source);

		static readonly List<VideoPlayer> playing = new List<VideoPlayer>();
		public string url;
		public bool isPlaying { get { return playing.Contains(this); } }
		public event EventHandler loopPointReached;

		public void Play()
		{
			if (!isPlaying) playing.Add(this);
			Debug.Log("VideoPlayer " + name + " plays " + url);
		}

		/// <summary>Host side: every playing clip reaches its end.</summary>
		public static void EndAll()
		{
			foreach (VideoPlayer p in playing.ToList())
			{
				playing.Remove(p);
				if (!p.destroyed) p.loopPointReached?.Invoke(p);
			}
		}
	}
}

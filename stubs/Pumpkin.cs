// Stand-in for the uniSWF renderer (pumpkin.display, pumpkin.swf), which can't be had here: no
// drawing, only a MovieClip's timeline of frame labels, advanced a frame each Update.
using System;
using UnityEngine;

namespace pumpkin.display
{
	public class MovieClip
	{
		/// <summary>One entry a frame: a label where a part of the timeline starts, else null.</summary>
		readonly string[] frameLabels;

		public MovieClip (string[] frameLabels)
		{
			this.frameLabels = frameLabels;
		}

		/// <summary>1-based, over the whole timeline.</summary>
		public int currentFrame { get; private set; } = 1;

		/// <summary>The last label at or before the current frame.</summary>
		public string currentLabel
		{
			get
			{
				for (int f = currentFrame; f > 0; f--) if (frameLabels[f - 1] != null) return frameLabels[f - 1];
				return "";
			}
		}

		public void gotoAndPlay (string label) => currentFrame = Array.IndexOf(frameLabels, label) + 1;

		/// <summary>Past the last frame the timeline starts again.</summary>
		internal void nextFrame () => currentFrame = currentFrame % frameLabels.Length + 1;
	}

	public class MovieClipBehaviour : MonoBehaviour
	{
		/// <summary>Set by the host: the timeline that each copy plays in a clip of its own.</summary>
		public string[] frameLabels;

		public MovieClip movieClip;

		public virtual void Awake ()
		{
			movieClip = new MovieClip(frameLabels);
		}

		public virtual void Update ()
		{
			movieClip.nextFrame();
		}
	}
}

namespace pumpkin.swf
{
}

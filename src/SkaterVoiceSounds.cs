/*
 * Plays the skater's voice lines through the shared SoundManager. The array-based methods pick one
 * random entry per call, and the single-sound methods always play the same assigned sound.
 */
using UnityEngine;

public class SkaterVoiceSounds : MonoBehaviour
{
		public VOSound[] ImpactSounds;
		public VOSound[] LargeJumpSounds;
		public VOSound[] SloppyLandingSounds;
		public VOSound PostImpactGrumbleSound;
		public VOSound RunstartSound;

		public float minHeightLargeJump;

		public void PlayImpactSound ()
		{
				// The integer Random.Range excludes its upper bound, so the index runs from 0 to
				// Length-1. An empty array throws here.
				SoundManager.Instance.Play (ImpactSounds [Random.Range (0, ImpactSounds.Length)]);
		}
		
		public void PlayLargeJumpSound ()
		{
				SoundManager.Instance.Play (LargeJumpSounds [Random.Range (0, LargeJumpSounds.Length)]);
		}

		public void PlaySloppyLandingSound ()
		{
				SoundManager.Instance.Play (SloppyLandingSounds [Random.Range (0, SloppyLandingSounds.Length)]);
		}

		public void PlayImpactGrumbleSound ()
		{
				SoundManager.Instance.Play (PostImpactGrumbleSound);
		}

		public void PlayRunStartSound ()
		{
				SoundManager.Instance.Play (RunstartSound);
		}
}

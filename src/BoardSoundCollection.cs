using UnityEngine;

[System.Serializable]
public class BoardSoundCollection 
{
	public AudioClip[] EnterAudioClips;
	public AudioClip[] LoopingAudioClips;
	public AudioClip[] ExitAudioClips;
	private int enterIndex = 0;
	private int loopingIndex = 0;
	private int exitIndex = 0;
	
	public AudioClip GetEnterAudioClip()
	{
		// Return null if no enter audio clips
		if(EnterAudioClips.Length == 0)
			return null;

		// Cycle the audio clips as the sound is played
		++enterIndex;
		
		if(enterIndex >= EnterAudioClips.Length)
			enterIndex = 0;
		
		return EnterAudioClips[enterIndex];
	}
	
	public AudioClip GetLoopingAudioClip()
	{
		// Return null if no looping audio clips
		if(LoopingAudioClips.Length == 0)
			return null;

		// Cycle the audio clips as the sound is played
		++loopingIndex;
		
		if(loopingIndex >= LoopingAudioClips.Length)
			loopingIndex = 0;
		
		return LoopingAudioClips[loopingIndex];
	}
	
	public AudioClip GetExitAudioClip()
	{
		// Return null if no exit audio clips
		if(ExitAudioClips.Length == 0)
			return null;

		// Cycle the audio clips as the sound is played
		++exitIndex;
		
		if(exitIndex >= ExitAudioClips.Length)
			exitIndex = 0;
		
		return ExitAudioClips[exitIndex];
	}

}

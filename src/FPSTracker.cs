/*
 * Samples frame rate over windows of about one real-time second, keeping the lowest rate and a
 * running average, both reachable through the static Instance.
 */
using UnityEngine;

public class FPSTracker : MonoBehaviour
{
	void Awake()
	{
		Instance = this;
	}
	
	void Update()
	{
		frameCount++;

		if (Time.timeScale != 0)
		{
			// Dividing by timeScale turns scaled time back into real time; for example, 0.01 s at
			// scale 0.5 counts as 0.02 s.
			fpsTimer += Time.deltaTime / Time.timeScale;
		}
		else
		{
			fpsTimer += Time.deltaTime;
		}
		
		if (fpsTimer >= 1)
		{
			float current = frameCount / fpsTimer;
			
			if (fpsLow == -1)
				fpsLow = (int)current;
			else if (current < fpsLow)
				fpsLow = (int)current;
			
			if (fpsAverage == -1)
				fpsAverage = current;
			else
				fpsAverage = (fpsAverage + current) / 2.0f;
			
			frameCount = 0;
			fpsTimer = 0;
		}
	}
	
	public static FPSTracker Instance;
	
	int fpsLow;
	float frameCount = 0;
	float fpsAverage;
	float fpsTimer = 0;
	
	public void ResetFPSTracker()
	{
		// Update treats -1 as "no sample yet", so the first window becomes both the low and the
		// average.
		fpsAverage = -1;
		fpsLow = -1;
		
		fpsTimer = 0;
		frameCount = 0;
	}
	
	public int GetLowFPS() { return fpsLow; }
	public float GetAverageFPS() { return fpsAverage; }
}

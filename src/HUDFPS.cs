using UnityEngine;

public class HUDFPS : MonoBehaviour{ 
	
	public float updateInterval = 0.5f;

	public static string displayFPS;

	public static float FPS;
	
	private float accum = 0.0f;
	private int frames = 0;
	private float timeleft; // Left time for current interval
	
	void  Start()
	{
		timeleft = updateInterval;
	}
	
	void  Update()
	{
		timeleft -= Time.deltaTime;
		// Adds up per-frame rates. FPS is their mean over updateInterval, e.g. 30 frames at 60 fps
		// average to 60.
		accum += Time.timeScale/Time.deltaTime;
		++frames;
		
		// Interval ended - update GUI text and start new interval
		if( timeleft <= 0.0 )
		{
			// display two fractional digits (f2 format)
			FPS = accum/frames;
			displayFPS = string.Format("{0:F2} FPS",FPS);
			timeleft = updateInterval;
			accum = 0.0f;
			frames = 0;
		}
	}
}

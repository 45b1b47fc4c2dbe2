/*
 * Shifts the main texture to a random offset at a fixed rate, giving a noise effect.
 */
using UnityEngine;
using System.Collections;

public class NoiseAnim : MonoBehaviour 
{
	public float manualTime = 1;
	public float frequency = 24;  // Set frequency to whatever the FPS are
    public int offsetX = 10;
    public int offsetY = 10;
	IEnumerator Start () 
	{
		// Interval in seconds; for example, 1/24 gives about 0.042 s with the defaults.
		float customtime = manualTime/frequency;
		
		yield return StartCoroutine("UpdateTexture",customtime);
	}


	IEnumerator UpdateTexture(float waitTime) 
	{
		while(true) 
		{
			// Each axis gets a random value from 0 up to offsetX or offsetY.
			Vector2 offset = new Vector2(offsetX * Random.value,offsetY*Random.value);
			renderer.material.SetTextureOffset ("_MainTex",offset);
			
			yield return new WaitForSeconds(waitTime);
			
		}
	}
	
	
	void Update () 
	{
	
	}
}

/*
 * Adds frame time to a counter while counting is on and not paused, and formats times as minutes
 * and seconds. isPause is static, so pausing affects every instance.
 */
using UnityEngine;
using System;

public class TimeManager : MonoBehaviour {
	
	private float currentTime;
	private bool startCounting;
	public static bool isPause;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
		if(startCounting && !isPause){
			currentTime+=Time.deltaTime;
		}
	}
	public void ResetTimer(){
		currentTime=0; 
		StopTimer();
	}
	
	public void StartTimer(){
		currentTime=0; 
		startCounting=true;
	}
	
	public void PauseTimer(){
		isPause=true;
	}
	public void ResumeTimer(){
		isPause=false;
	}
	public void StopTimer(){
		startCounting=false;
	}
	public float GetFloatTime(){
		return currentTime;		
	}
	/// <summary>
	/// Passing -1 means use the running counter. Only the Minutes and Seconds fields are printed,
	/// so hours are dropped: 3725 seconds shows as "02:05".
	/// </summary>
	public string GetFormatedTime(float timeInSeconds=-1){
		
		TimeSpan t;
		if(timeInSeconds==-1){
			t= TimeSpan.FromSeconds(currentTime);
		}else{ 
			t= TimeSpan.FromSeconds(timeInSeconds);
		}
		string answer = string.Format("{0:D2}:{1:D2}", 
		                              t.Minutes, 
		                              t.Seconds);
		return answer;
	}
}

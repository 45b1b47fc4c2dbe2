/*
 * Plays music, effects, engine and minigun audio through four AudioSources, each added to
 * cameraRef the first time it is needed. Volumes are scaled by the static musicVolume and
 * fxVolume. Fades are driven by flags: the public methods set them, and Update calls FadeOutSound
 * or FadeInSound every frame until those methods clear the flag. Replacing music that is already
 * playing fades out the old loop, then Update starts the clip held in soundName and fades it in.
 * When no fade or mute is active, Update reapplies the volume settings each frame.
 */
using System;
using UnityEngine;

public class SoundManager: MonoBehaviour {
	public static float fxVolume;
	public static float musicVolume;
	/// <summary>
	/// Music tops out at 0.2 while effects can reach 1, so the two sliders share one step scheme
	/// but have different ceilings.
	/// </summary>
	public static float maxMusicVolume = .2f;
	public static float maxFxVolume = 1f;
	public GameObject cameraRef;
	public AudioClip Bullet,Explode,CarLanding,HitBox,HitMetal,MinigunStart,MinigunLoop,MinigunEnd,Acc1,Acc2;
	public  AudioSource loopAudioSource,fxAudioSource,engineAudioSource,minigunAudioSource;
	public float fadeInTime,fadeOutTime;
	
	bool  fadeOutLoop, fadeIn,fadeOutComplete, startNewLoop,stopAllSounds,fadeOutFx,canStartSound,fadeOutEngine,loopNewSound;
	/// <summary>
	/// StartLoopSound plays whatever clip is stored here, so the clip must be loaded before the
	/// loop starts.
	/// </summary>
	UnityEngine.Object soundName;
	
	/// <summary>
	/// Per-loop multiplier taken from AddLoopSound; it scales the music volume and sets the fade-in
	/// target.
	/// </summary>
	float maxVolume;
	
	/// <summary>
	/// The adjustment is a fraction of the maximum: musicVolume 0.1 with adjustPercent 0.25 gives
	/// 0.1+0.05=0.15. The result is clamped to the range 0 to 0.2.
	/// </summary>
	public static void SetMusicVolume(float adjustPercent){
		float newVolume=musicVolume;
		newVolume+=adjustPercent*maxMusicVolume;
		if(newVolume>maxMusicVolume){
			newVolume=maxMusicVolume;
		}
		if(newVolume<0){
			newVolume=0;
		}
		musicVolume=newVolume;
	}
	/// <summary>
	/// Works the same way with a ceiling of 1: fxVolume 0.9 with adjustPercent 0.25 gives 1.15,
	/// which is clamped to 1.
	/// </summary>
	public static void SetFxVolume(float adjustPercent){
		float newVolume=fxVolume;
		newVolume+=adjustPercent*maxFxVolume;
		if(newVolume>maxFxVolume){
			newVolume=maxFxVolume;
		}
		if(newVolume<0){
			newVolume=0;
		}
		fxVolume=newVolume;
	}
	// Use this for initialization
	void Start () {
		// Allows effects to play until StopSoundsWithFade clears this flag.
		canStartSound=true;
		fadeInTime=0.5f;
		fadeOutTime=0.5f;

	}
	// Update is called once per frame
	void Update () {	
		if(fadeOutLoop){
			FadeOutSound(loopAudioSource,fadeOutTime);	
		}	
		if(fadeOutFx){
			FadeOutSound(fxAudioSource,fadeOutTime);	
		}
		if(fadeOutEngine){		
			Debug.Log("Fade out engine");
			FadeOutSound(engineAudioSource,fadeOutTime);	
		}	
		if(fadeIn){
			FadeInSound(loopAudioSource, fadeInTime);	
		}	
		//if i fade out the current loop i have to start another one 
		if(fadeOutComplete && startNewLoop){
			fadeOutComplete=false;
			startNewLoop=false;
			fadeIn=true;
			StartLoopSound(loopNewSound);
		}	
		 
		// Skipped while any fade runs or sounds are muted, so it does not overwrite the volume a
		// fade is changing.
		if(!fadeIn && !fadeOutLoop && !stopAllSounds && !fadeOutFx && !fadeOutEngine){
			if(fxAudioSource){
				fxAudioSource.volume=fxVolume;
			}
			if(engineAudioSource){
				engineAudioSource.volume=fxVolume;
			}			
			if(minigunAudioSource){				
				minigunAudioSource.volume=fxVolume;
			}			
			if(loopAudioSource){
				// For example, maxVolume 0.5 with musicVolume 0.2 gives 0.1.
				loopAudioSource.volume=maxVolume*musicVolume;
			}
		}
	}
	

	/// <summary>
	/// Loads from Resources, with the folder as a path prefix such as "Sounds/name". The result
	/// stays null if nothing is found.
	/// </summary>
	public UnityEngine.Object LoadSoundByName(string soundName,string folderName=""){
		UnityEngine.Object soundObj=null;
		if(folderName==string.Empty){
			try{
				soundObj=Resources.Load(soundName,typeof(AudioClip));	
			}catch{Debug.Log("Error loading "+soundName);}
			
		}else{
			try{
				soundObj=Resources.Load(folderName+"/"+soundName,typeof(AudioClip));
			}catch{Debug.Log("Error loading texture "+soundName+ " in folder "+folderName);}
		}
		return soundObj;
	}

	/// <summary>
	/// Chooses one of three paths: start at once without a fade; fade out a playing loop and let
	/// Update start the new one; or start silent and fade in.
	/// </summary>
	public void AddLoopSound(string sound,bool _fadeIn=true,float _maxVolume=1,bool loop=true){ 
		Debug.Log("ADD LOOP SOUND "+sound);
		try{ 
			soundName=LoadSoundByName(sound,"Sounds");
			maxVolume=_maxVolume;
			loopNewSound=loop;
			if(loopAudioSource==null){
				
				loopAudioSource=cameraRef.AddComponent<AudioSource>();	
				
			}
			if(!stopAllSounds){
				loopAudioSource.volume=_maxVolume*musicVolume;
			}
			if(!_fadeIn){
				StartLoopSound(loop);
			}else if(loopAudioSource.isPlaying){
				fadeOutLoop=true;
				fadeOutComplete=false;
				startNewLoop=true;
			}else{
				// Starts at zero so FadeInSound can raise the volume up to maxVolume times
				// musicVolume.
				loopAudioSource.volume=0;
				fadeIn=true;
				StartLoopSound(loop);
			}
		}catch {
			Debug.Log("something is wrong with "+soundName.name);
		}	
	}
	public void AddEngineSound(string sound,bool loop=true){
		try{
			soundName=LoadSoundByName(sound,"Sounds");
			
			if(engineAudioSource==null){
				engineAudioSource=cameraRef.AddComponent<AudioSource>();	
			}
			engineAudioSource.clip=(AudioClip)soundName;
			engineAudioSource.loop=loop;
			engineAudioSource.playOnAwake=true;
			engineAudioSource.Play();		
			
		}catch{
			Debug.Log("something is wrong with "+soundName.name);
		}	
		
		Debug.Log("Added engine sound");
	}
	
	
	
	/// <summary>
	/// Uses the source that AddMinigunSound creates or the inspector assigns.
	/// </summary>
	public  void PlayMinigunSound(){
			minigunAudioSource.Play();		
	}
	public void PauseMinigunSound(){
		minigunAudioSource.Pause();
	}
	
	public void AddMinigunSound(string sound,bool loop=true){
		try{
			if(minigunAudioSource==null){
				minigunAudioSource=cameraRef.AddComponent<AudioSource> ();	
			}
			minigunAudioSource.clip=(AudioClip)LoadSoundByName (sound, "Sounds");
			minigunAudioSource.loop=loop;
			// Left off so the clip sounds only when PlayMinigunSound is called.
			minigunAudioSource.playOnAwake=false;
		}catch{
			Debug.Log ("something is wrong with "+sound);
		}	
	}	
	
	public void AddFxSound(string _sound,float maxVolume=1,bool loop=false){ 
		Debug.Log("ADD FX SOUND "+_sound);
		UnityEngine.Object sound=LoadSoundByName (_sound, "Sounds");
		try{ 
			
			// While canStartSound is false, after StopSoundsWithFade and before any fade-out
			// finishes, the request is dropped.
			if(canStartSound){
				if(fxAudioSource==null){
					fxAudioSource=cameraRef.AddComponent<AudioSource> ();	
				}
				if(!stopAllSounds){
					fxAudioSource.volume=maxVolume * fxVolume;
				}
				if(!loop){
					// PlayOneShot lets repeated effects overlap on the same source instead of
					// replacing each other.
					fxAudioSource.PlayOneShot((AudioClip)sound,fxAudioSource.volume);
				}else {
					fxAudioSource.clip=(AudioClip)sound;
					fxAudioSource.loop=true;
					fxAudioSource.playOnAwake=true;
					fxAudioSource.Play();		
				}
				
			}else{ 
				
			}
		}catch{	
			Debug.Log ("something is wrong with "+sound.name);
		}	
		
	}	
	/// <summary>
	/// Same behavior as the string overload, but it takes an already loaded clip and skips
	/// Resources.
	/// </summary>
	public void AddFxSound(AudioClip _sound,float maxVolume=1,bool loop=false){ 
		Debug.Log("ADD FX SOUND "+_sound);
		try{ 			
			if(canStartSound){
				if(fxAudioSource==null){
					fxAudioSource=cameraRef.AddComponent<AudioSource> ();	
				}
				if(!stopAllSounds){
					fxAudioSource.volume=maxVolume * fxVolume;
				}
				if(!loop){
					fxAudioSource.PlayOneShot(_sound,fxAudioSource.volume);
				}else {
					fxAudioSource.clip=_sound;
					fxAudioSource.loop=true;
					fxAudioSource.playOnAwake=true;
					fxAudioSource.Play();		
				}
				
			}else{ 
				
			}
		}catch{	
			Debug.Log ("something is wrong with "+_sound.name);
		}
	}
	
	void StartLoopSound(bool loop=true){
		Debug.Log("START LOOP SOUND");
		loopAudioSource.clip=(AudioClip)soundName;
		loopAudioSource.loop=loop;
		loopAudioSource.playOnAwake=true;
		loopAudioSource.Play();
	}
	public void StopSoundsWithFade(){
		Debug.Log("STOP SOUNDS WITH FADE");
		// Stays true only when none of the three sources exist; otherwise new effects are blocked
		// until FadeOutSound finishes one.
		canStartSound=loopAudioSource==null && fxAudioSource==null && engineAudioSource==null;
		if(loopAudioSource!=null){
			fadeOutLoop=true;
		}
		if(fxAudioSource!=null){
			fadeOutFx=true;
		}
		if(engineAudioSource!=null){
			fadeOutEngine=true;
		}
		
	}
	
	/// <summary>
	/// Pauses rather than stops, so ResumeAllSounds can continue the clips. The stopAllSounds flag
	/// also halts Update's volume reapply and any fade-in.
	/// </summary>
	public void MuteAllSounds(){
		Debug.Log("MUTE ALL SOUNDS");
		stopAllSounds=true;
		loopAudioSource.volume=0;
		if(loopAudioSource.isPlaying){
			loopAudioSource.Pause();
		}
		fxAudioSource.volume=0;
		if(fxAudioSource.isPlaying){
			fxAudioSource.Pause();
		}
	}
	
	public void StopAllSounds(){
		Debug.Log("STOP ALL SOUNDS");
		try{
			loopAudioSource.volume=0;
			if(loopAudioSource.isPlaying){
				loopAudioSource.Stop();
				loopAudioSource.clip=null;
			}
		}catch{}
		try{
			fxAudioSource.volume=0;
			if(fxAudioSource.isPlaying){
				fxAudioSource.Stop();
			}
		}catch{}
	}
	
	public void DestroyAllSounds(){
		Debug.Log("DESTROY ALL SOUNDS");
		if(loopAudioSource){
			loopAudioSource.volume=0;
			if(loopAudioSource.isPlaying){
				loopAudioSource.clip=null;
			}
		}
		if(fxAudioSource){
			fxAudioSource.volume=0;
			if(fxAudioSource.isPlaying){
				fxAudioSource.clip=null;
			}
		}
		if(engineAudioSource){
			engineAudioSource.volume=0;
			if(engineAudioSource.isPlaying){
				engineAudioSource.clip=null;
			}
		}
		if(minigunAudioSource){
			minigunAudioSource.volume=0;
			if(minigunAudioSource.isPlaying){
				minigunAudioSource.clip=null;
			}
		}
		// Stops every AudioSource in the scene, not only the ones this class owns.
		AudioSource[] sources=FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
		
		foreach(AudioSource source in sources){			
			source.Stop();		
		}
		fadeOutFx=false;
		
		
	}
	
	/// <summary>
	/// Acts only after MuteAllSounds has set stopAllSounds.
	/// </summary>
	public void ResumeAllSounds(){ 
		
		Debug.Log("RESUME ALL SOUNDS");
		if(stopAllSounds){
			stopAllSounds=false;
			loopAudioSource.Play();
			fxAudioSource.volume=fxVolume;
			fxAudioSource.Play();
		}
	}
	
	/// <summary>
	/// Each frame lowers the volume by deltaTime/fadeTime; at 60 fps with fadeTime 0.5 that is
	/// about 0.033, so a fade from 1 drops to 0.1 in about 27 frames. With deltaTime 0, such as
	/// when time is paused, a fixed 0.04 step keeps the fade moving.
	/// </summary>
	void FadeOutSound(AudioSource targetAudioSource,float fadeTime){
		if(targetAudioSource!=null){
			if(targetAudioSource.volume>.1){
				if(Time.deltaTime==0){
					targetAudioSource.volume-=0.02f/fadeTime;
				}else{
					targetAudioSource.volume-=Time.deltaTime/fadeTime;
				}
			}else{
				// Once the volume is at or below 0.1, the source is stopped and cleared, and
				// fadeOutComplete lets Update start a pending loop.
				canStartSound=true;
				targetAudioSource.volume=0;
				fadeOutComplete=true;
				targetAudioSource.Stop();
				targetAudioSource.clip=null;
				if(targetAudioSource==loopAudioSource){
					fadeOutLoop=false;
				}else if(targetAudioSource==fxAudioSource){
					fadeOutFx=false;
				}else{
					fadeOutEngine=false;
				}
			}	
		}
	}
	void FadeInSound(AudioSource targetAudioSource,float fadeTime){
		float soundVolume;
		if(targetAudioSource==loopAudioSource){
			soundVolume=musicVolume;
		}else{
			soundVolume=fxVolume;
		}
		if(!stopAllSounds){
			// Fading in ends once the volume reaches maxVolume times the matching volume setting,
			// or at once if sounds are muted.
			if(targetAudioSource.volume<maxVolume*soundVolume){
				targetAudioSource.volume+=Time.deltaTime/fadeTime;
			}else{
				fadeIn=false;
			}
		}else{
			fadeIn=false;
		}
	}
	
	public void stopFxSounds(){
		Debug.Log("STOP FX SOUNDS");
		if(fxAudioSource!=null){
			fxAudioSource.Stop();
		}
		
	}
	
	public void FadeOutEngine(){
		fadeOutEngine=true;
	}
	
	public void FadeOutLoop(){
		fadeOutLoop=true;
	}
	

}

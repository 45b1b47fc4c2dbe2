/*
 * Wraps iTween so callers can start move, scale, rotate, fade and color tweens from plain
 * parameters instead of building argument tables themselves. Each method fills a fresh Hashtable
 * with iTween keys and always sets ignoretimescale, so the tween keeps running when Time.timeScale
 * is 0. A tween-type string then picks the iTween call. Completion messages go back to this
 * GameObject unless CustomTweenType is given another target.
 */
using UnityEngine;
using System.Collections;

public class CustomTween : MonoBehaviour {

	/// <summary>
	/// Default completion receiver: iTween sends the oncomplete message to the target object, and
	/// this int parameter takes the value stored under oncompleteparams.
	/// </summary>
	void OnCompleteTween(int param){
	}
	
	internal bool CustomTweenType(string tweenType = "MoveTo", GameObject objToTween = null, float customX = 1, float customY = 1, float customZ = 0.01f, float customTime = 1,
	                              iTween.EaseType easeType = iTween.EaseType.linear, bool isLocal = false, string OnCompleteMethod = "OnCompleteTween", GameObject onCompleteTarget = null, int onCompleteParam = 0,
	                              float customTweenDelay = 0, string customTweenName = ""){
		
		Hashtable tweenHash = new Hashtable ();
		
		tweenHash.Add ("x", customX);
		tweenHash.Add ("y", customY);
		tweenHash.Add ("z", customZ);
		tweenHash.Add ("time", customTime);
		tweenHash.Add ("ignoretimescale", true);
		tweenHash.Add ("delay", customTweenDelay);
		tweenHash.Add ("name", customTweenName);
		tweenHash.Add ("easetype", easeType);
		tweenHash.Add ("islocal", isLocal);

		tweenHash.Add ("oncomplete", OnCompleteMethod);
		tweenHash.Add ("oncompleteparams", onCompleteParam);

		// A null target routes the completion message back to this component's own GameObject,
		// where OnCompleteTween exists.
		if (onCompleteTarget == null) {
			tweenHash.Add ("oncompletetarget", this.gameObject);
		} else {
			tweenHash.Add ("oncompletetarget", onCompleteTarget);

		}
		
		
		// An unknown tweenType still starts a MoveTo with the same arguments but returns false, so
		// false means the fallback ran, not that no tween started.
		switch (tweenType) {
			case "MoveTo" : iTween.MoveTo(objToTween, tweenHash);return true;
			case "ScaleTo" : iTween.ScaleTo(objToTween, tweenHash);return true;
			case "MoveFrom" : iTween.MoveFrom(objToTween, tweenHash);return true;
			case "ScaleFrom" : iTween.ScaleFrom(objToTween, tweenHash);return true;
			case "RotateTo" : iTween.RotateTo(objToTween, tweenHash);return true;
			case "RotateFrom" : iTween.RotateFrom(objToTween, tweenHash);return true;
			case "RotateBy" : iTween.RotateBy(objToTween, tweenHash);return true;
			default : iTween.MoveTo(objToTween, tweenHash);return false;
		}
	}

	internal void CustomMoveTo (Vector3[] customPath, GameObject objToTween = null, float customTime = 1,
	                  string easeType = "linear", string OnCompleteMethod = "OnCompleteTween") {
		
		Hashtable tweenHash = new Hashtable ();
		
		// A single point becomes a plain position target, and two or more become a path through
		// every point. An empty array also takes the path branch, and a null array throws on
		// Length.
		if (customPath.Length == 1) {
			tweenHash.Add ("position", customPath[0]);
		} else {
			tweenHash.Add ("path", customPath);
		}
		tweenHash.Add ("time", customTime);
		tweenHash.Add ("ignoretimescale", true);
		tweenHash.Add ("easetype", easeType);
		tweenHash.Add ("oncomplete", OnCompleteMethod);
		tweenHash.Add ("oncompletetarget", this.gameObject);
		iTween.MoveTo (objToTween, tweenHash);
		
	}
	

	internal bool CustomFadeType (string tweenType = "FadeTo", GameObject objToTween = null, float customAlpha = 1, float customTime = 1,
	string easeType = "linear", string OnCompleteMethod = "OnCompleteTween", float customTweenDelay = 0, string customTweenName = "") {
		
		Hashtable tweenHash = new Hashtable ();
		
		tweenHash.Add ("alpha", customAlpha);
		tweenHash.Add ("time", customTime);
		tweenHash.Add ("ignoretimescale", true);
		tweenHash.Add ("delay", customTweenDelay);
		tweenHash.Add ("name", customTweenName);
		tweenHash.Add ("easetype", easeType);
		tweenHash.Add ("oncomplete", OnCompleteMethod);
		tweenHash.Add ("oncompletetarget", this.gameObject);
		
		
		// Unlike the other methods, an unknown tweenType here starts no tween and only returns
		// false.
		switch (tweenType) {
			case "FadeTo" : iTween.FadeTo(objToTween, tweenHash);return true;
			case "FadeFrom" : iTween.FadeFrom(objToTween, tweenHash);return true;
			default : return false;
		}
		
		
	}
	
	internal bool CustomColorTween (Color customColor, string tweenType = "ColorTo", GameObject objToTween = null, float customTime = 1,
	string easeType = "linear", string OnCompleteMethod = "OnCompleteColorTween", string name = "") {
		
		Hashtable tweenHash = new Hashtable ();
		
		tweenHash.Add ("color", customColor);
		tweenHash.Add ("time", customTime);
		// Every color tween waits a fixed 0.05 seconds before starting, whatever the caller
		// passes.
		tweenHash.Add ("delay", .05f);
		tweenHash.Add ("ignoretimescale", true);
		tweenHash.Add ("easetype", easeType);
		tweenHash.Add ("oncomplete", OnCompleteMethod);
		tweenHash.Add ("name", name);
		tweenHash.Add ("oncompletetarget", this.gameObject);
		
		switch (tweenType) {
		case "ColorTo" : iTween.ColorTo(objToTween, tweenHash);return true;
		case "ColorFrom" : iTween.ColorFrom(objToTween, tweenHash);return true;
		default : iTween.ColorTo(objToTween, tweenHash);return false;
		}
	}
	
}

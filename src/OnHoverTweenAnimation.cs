/*
 * Scales a GUI object up while the pointer or a touch is over it, and back to its start scale when
 * it leaves. Desktop and web builds ask ClickManagerRef for the hovered object's name. iPhone and
 * Android builds raycast every touch through the GUI camera against the GUI layer. Both paths
 * compare by object name.
 */
using UnityEngine;

public class OnHoverTweenAnimation : MonoBehaviour 
{
	
	public float scaleFactor;
	public float tweenTime = 0.1f;
	
	/// <summary>
	/// True while the object is at, or returning to, its initial scale, so each enter and each
	/// leave starts just one tween.
	/// </summary>
	private bool tweenCanPlay;
	
	private Vector3 initialScale;
	
	private bool hoverObject;//mobile
	
	void Start () 
	{
		tweenCanPlay = true;
		initialScale = gameObject.transform.localScale;	
	}

	void Update () 
	{
		
		if(Application.platform == RuntimePlatform.WindowsEditor ||Application.platform == RuntimePlatform.OSXEditor ||Application.platform == RuntimePlatform.WindowsPlayer ||Application.platform == RuntimePlatform.OSXPlayer||Application.platform == RuntimePlatform.OSXWebPlayer||Application.platform == RuntimePlatform.WindowsWebPlayer)
		{
			if(ProjectReferences.ClickManagerRef.GetHoverObjectName() == gameObject.name)
			{
				if(tweenCanPlay)
				{
					// Only x and y are multiplied by scaleFactor; z keeps its initial value.
					ProjectReferences.CustomTweenRef.CustomTweenType("ScaleTo",gameObject, initialScale.x *scaleFactor,initialScale.y*scaleFactor,initialScale.z,tweenTime,iTween.EaseType.linear,false,"OnCompleteTween",null,0,0,string.Empty);
					tweenCanPlay = false;
				}
			}
			else
			{
				if(!tweenCanPlay)
				{
					ProjectReferences.CustomTweenRef.CustomTweenType("ScaleTo",gameObject, initialScale.x,initialScale.y,initialScale.z,tweenTime,iTween.EaseType.linear,false,"OnCompleteTween",null,0,0,string.Empty);
					tweenCanPlay = true;
				}
			}
		}
		
		if(Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
		{
			// Reset each frame, so the object counts as hovered only while a touch is on it.
			hoverObject = false;
			
			if(Input.touchCount>0)
			{
				for(int i=0;i<Input.touchCount;i++)
				{
					RaycastHit hit;
					Ray ray = ProjectReferences.GuiCameraRef.camera.ScreenPointToRay(Input.GetTouch(i).position);
					
					if(Physics.Raycast(ray, out hit,Mathf.Infinity,1<<LayerMask.NameToLayer("GUI")))
					{	
						// Because the match is by name, any object sharing the hit collider's name
						// also counts as hovered.
						if(hit.collider.name == gameObject.name)
						{
							hoverObject = true;
						}
					}
				}
			}
			if(hoverObject)
			{
				if(tweenCanPlay)
				{
					ProjectReferences.CustomTweenRef.CustomTweenType("ScaleTo",gameObject, initialScale.x *scaleFactor,initialScale.y*scaleFactor,initialScale.z,tweenTime,iTween.EaseType.linear,false,"OnCompleteTween",null,0,0,string.Empty);
					tweenCanPlay = false;
				}
			}
			else
			{
				if(!tweenCanPlay)
				{
					ProjectReferences.CustomTweenRef.CustomTweenType("ScaleTo",gameObject, initialScale.x,initialScale.y,initialScale.z,tweenTime,iTween.EaseType.linear,false,"OnCompleteTween",null,0,0,string.Empty);
					tweenCanPlay = true;
				}
			}
		}
	}
}

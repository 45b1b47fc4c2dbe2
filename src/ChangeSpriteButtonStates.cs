/*
 * Swaps a button's sprite every frame from ClickManager's hover and press state, matching this
 * object only by name, so any GUI collider with the same name drives it; nothing changes until
 * ClickManagerRef is set.
 */
using UnityEngine;

public class ChangeSpriteButtonStates : MonoBehaviour {
	public Sprite normalTexture;
	public Sprite hoverTexture;
	public Sprite clickTexture;
	
	
	SpriteRenderer BG;
	void Start () {
		BG = gameObject.GetComponent<SpriteRenderer>();							//change actual button bg
	}
	
	
	void Update () {
		if(ProjectReferences.ClickManagerRef){																				// reference done
			if(ProjectReferences.ClickManagerRef.GetHoverObjectName() == (gameObject.name) ){					// is hover 		
				if(ProjectReferences.ClickManagerRef.ButtonPressed()){											// is pressed
					// Sprites are assigned only when they differ.
					if(BG.sprite != clickTexture){
						BG.sprite = clickTexture;			}
				}else{
					if(BG.sprite != hoverTexture){
						BG.sprite = hoverTexture;}
				}
			}else{																									// not hoverd => is normal button BG
				if(BG.sprite != normalTexture){
					BG.sprite = normalTexture;				}				
			}
			
		}
		
	}
}

/*
 * Holds the sprites that PopupManager.ChangeQuality picks by quality level.
 */
using UnityEngine;

public class QualityTextures : MonoBehaviour {

    public Sprite[] textures;

}

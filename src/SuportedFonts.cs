/*
 * Holds public font and font material arrays for other scripts to read.
 */
using UnityEngine;

public class SuportedFonts : MonoBehaviour {
	
	public Font [] fontGui;
	public Font [] fontScena;
	public Font [] fontInterfete;
	public Material[] materialFontScena; 
}

/*
 * Maps the device's system language to one of the game's supported languages and falls back to
 * English for anything not listed. The method is static and reads only Application.systemLanguage,
 * so callers need no instance of the component.
 */
using UnityEngine;

public class LanguageDetection : MonoBehaviour {
	
	//returns the most suitable language user language

	public static SuportedLanguages GetDeviceLanguage () {
		// Tests run in order and the first match returns. All three Chinese system values map to
		// ZH, and any unmatched value, English included, reaches the final EN.
		if(Application.systemLanguage == SystemLanguage.Arabic)
			return SuportedLanguages.AR;
		else if(Application.systemLanguage == SystemLanguage.French)
			return SuportedLanguages.FR;
		else if (Application.systemLanguage == SystemLanguage.Spanish)
			return SuportedLanguages.ES;
		else if(Application.systemLanguage == SystemLanguage.Chinese || Application.systemLanguage == SystemLanguage.ChineseSimplified || Application.systemLanguage == SystemLanguage.ChineseTraditional)
			return SuportedLanguages.ZH;
		else if (Application.systemLanguage == SystemLanguage.Japanese)
			return SuportedLanguages.JA;
		else if (Application.systemLanguage == SystemLanguage.German)
			return SuportedLanguages.DE;
		else if (Application.systemLanguage == SystemLanguage.Italian)
			return SuportedLanguages.IT;
		else if (Application.systemLanguage == SystemLanguage.Russian)
			return SuportedLanguages.RU;
		else if (Application.systemLanguage == SystemLanguage.Korean)
			return SuportedLanguages.KO;
		else if (Application.systemLanguage == SystemLanguage.Swedish)
			return SuportedLanguages.SV;
		else if (Application.systemLanguage == SystemLanguage.Thai)
			return SuportedLanguages.TH;
		else if (Application.systemLanguage == SystemLanguage.Polish)
			return SuportedLanguages.PL;
		else if (Application.systemLanguage == SystemLanguage.Portuguese)
			return SuportedLanguages.PT;
		else return SuportedLanguages.EN;
	}
}

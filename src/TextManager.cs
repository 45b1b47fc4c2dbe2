/*
 * Static localisation service. ReadXML loads the table into languages, currentLanguage picks the
 * translation column, and GetText returns a string by ID through reflection on LanguageXMLColumns.
 * The mesh helpers set font, material and a per-language character size. They can wrap the text to
 * a width by measuring the TextMesh as they add words, or single characters for JA, ZH and TH.
 * Finally they shrink the size until the text fits any collider on the object. ReadXML must run
 * before any text is fetched.
 */
using UnityEngine;
using System;

public class TextManager
{
	/// <summary>
	/// Shared by every caller. Its numeric value indexes languageSizeAdjustment, and its name
	/// selects a field in LanguageXMLColumns.
	/// </summary>
	public static SuportedLanguages currentLanguage;
	public static LanguageXMLManager languages;
	/// <summary>
	/// One scale factor per language in enum order; for example, index 1 gives 0.7, so a size of
	/// 0.1 becomes 0.07.
	/// </summary>
	public static float [] languageSizeAdjustment = new float[]{1,0.7f,0.7f,0.7f,0.7f,0.7f,0.6f,0.6f,0.6f,0.7f,0.7f,0.7f,0.7f,0.7f};
	/*
	 *  IMPORTANT! 
	 *  Language Size Adjustment must match SuportedLanguages length
	 * */
	
	
	public static void ReadXML(string xmlName = "GameTextXML")
	{
		// languages is left null when the asset is missing, and GetText then throws.
		languages = LanguageXMLManager.Load(xmlName);
		CheckXML();
	}
	
	/// <summary>
	/// Matches the string against the enum member names, case-sensitively. An unknown string leaves
	/// currentLanguage unchanged.
	/// </summary>
	public static void SetCurrentLanguage(string currentLang)
	{
		Array array = Enum.GetValues(typeof(SuportedLanguages));
		foreach(SuportedLanguages lang in array)
		{
			if(lang.ToString() == currentLang)
			{
				currentLanguage = lang;
				break;
			}
		}
	}
	
	private static void CheckXML()
	{
	}
	
	/// <summary>
	/// Linear search of the rows, where the first row with a matching StringID wins. Throws when
	/// the table is not loaded, when the ID is absent, or when the translation is null.
	/// </summary>
	public static string GetText(string stringId)
	{
		if(languages)
		{	
			for(int i=0;i<languages.SavedItems.Count;i++)
			{
				if(languages.SavedItems[i].StringID == stringId)
				{
					// Reflection reads the field named after the language; for example, FR reads
					// that row's FR attribute.
					string value = (string) languages.SavedItems[i].GetType().GetField(currentLanguage.ToString()).GetValue(languages.SavedItems[i]);
					
					if(value != null)
						return value;
					else
						throw new NullReferenceException(stringId+" does not have a valid translation in "+currentLanguage);
				}
			}
			throw new MissingFieldException(stringId+" was not found in xml");	
		}
		throw new NullReferenceException("Languages cannot be null -> try calling ReadXML() first");
	}
	
	/// <summary>
	/// Builds a one-row sample table and writes it to the default file name through
	/// LanguageXMLManager.
	/// </summary>
	private void GenerateSavedItems()
	{
		LanguageXMLManager instance = (LanguageXMLManager)ScriptableObject.CreateInstance(typeof(LanguageXMLManager));
		System.Collections.Generic.List<LanguageXMLManager> listToAdd = new System.Collections.Generic.List<LanguageXMLManager>();
		
		listToAdd.Add(new LanguageXMLManager());
		
		listToAdd[0].SavedItems.Add(new LanguageXMLColumns());
		
		listToAdd[0].SavedItems[0].StringID = "test_id";
		listToAdd[0].SavedItems[0].EN = "test_en";
		listToAdd[0].SavedItems[0].FR = "test_fr";
		
		instance.OnPrepareInfoToWrite(listToAdd[0].SavedItems);

		instance.OnWriteLocalXML();
	}
	
	/// <summary>
	/// Greedy word wrap: s2 holds the current line for measuring and s1 the output. Suppose each
	/// word plus its space measures 2 units and width is 5: lines reach 2 and 4, then 6 exceeds 5,
	/// so the third word starts a new line and s2 restarts from it. A first word wider than the
	/// limit makes the output begin with a line break.
	/// </summary>
	public static void GetTextToMatchWidth(string stringId, TextMesh mesh, float width)
	{
					string s1=string.Empty;
					string s2=string.Empty;
					
					string t = GetText(stringId);
					string[] words = t.Split(' ');
						
					for(int i = 0;i<words.Length;i++)//for each word
					{		
						s2+=words[i]+" ";
									
						mesh.text=s2;
						
						// Renderer bounds are world axis-aligned, so the rotation is cleared while
						// measuring to get the unrotated width, then restored.
						Vector3 rot = mesh.transform.eulerAngles;//cancel rotation
						mesh.transform.eulerAngles = new Vector3(0,0,0);
							
						float sizeofname = mesh.renderer.bounds.size.x;
						mesh.transform.eulerAngles = rot;
						if(sizeofname>width)
							{
							s2=words[i]+" "; 
							s1=s1+"\n"+words[i]+" ";
							}
						else
							{
							s1=s1+words[i]+" ";
							}
					}
					mesh.text=s1;
	}
	
	/// <summary>
	/// English uses fontFamily[0] and every other language uses fontFamily[1], with either the
	/// font's own material or the matching entry of materialFontScena.
	/// </summary>
	public static void GetTextWithFormatedMesh(string stringId, TextMesh mesh, Font[] fontFamily, float sizeOfText = -1, float width = 0, bool defaultMaterial = true)
	{
		if(currentLanguage == SuportedLanguages.EN)
		{
			mesh.font = fontFamily[0];
			if(defaultMaterial)
			{
				mesh.gameObject.renderer.material = fontFamily[0].material;
			}
			else
			{
				mesh.gameObject.renderer.material = ProjectReferences.SuportedFontsRef.materialFontScena[0];
			}
		}
		else
		{
			mesh.font = fontFamily[1];
			if(defaultMaterial)
			{
				mesh.gameObject.renderer.material = fontFamily[1].material;
			}
			else
			{
				mesh.gameObject.renderer.material = ProjectReferences.SuportedFontsRef.materialFontScena[1];
			}
		}
		
		// -1 multiplies the mesh's current size, so repeated calls compound. Any other value is
		// the base size before the factor is applied.
		if(sizeOfText == -1)
			mesh.characterSize *= languageSizeAdjustment[(int)currentLanguage];
		else
			mesh.characterSize = (sizeOfText)*languageSizeAdjustment[(int)currentLanguage];
		
		if(width != 0)
		{
			// These languages are measured one character at a time instead of being split on
			// spaces.
			if(currentLanguage == SuportedLanguages.JA || currentLanguage == SuportedLanguages.ZH || currentLanguage == SuportedLanguages.TH)
			{
				string s1=string.Empty;
				string s2=string.Empty;
				
				string t = GetText(stringId);
				
				for(int i = 0;i<t.Length;i++)
				{	
					s2+=t[i];//for each char
						
					mesh.text=s2;
				
					Vector3 rot = mesh.transform.eulerAngles;//cancel rotation
					mesh.transform.eulerAngles = new Vector3(0,0,0);
						
					float sizeofname = mesh.renderer.bounds.size.x;
					mesh.transform.eulerAngles = rot;
					if(sizeofname>width)
					{
						s2=t[i]+string.Empty; 
						s1+="\n"+t[i];
					}
					else
						s1+=t[i]+string.Empty;
				}
				mesh.text=s1;
				
			}
			else
			{
				string s1=string.Empty;
				string s2=string.Empty;
			
				string t = GetText(stringId);
				string[] words = t.Split(' ');
						
				for(int i = 0;i<words.Length;i++)//for each word
				{		
					s2+=words[i]+" ";
									
					mesh.text=s2;
						
					Vector3 rot = mesh.transform.eulerAngles;//cancel rotation
					mesh.transform.eulerAngles = new Vector3(0,0,0);
							
					float sizeofname = mesh.renderer.bounds.size.x;
					mesh.transform.eulerAngles = rot;
					if(sizeofname>width)
					{
						s2=words[i]+" "; 
						s1=s1+"\n"+words[i]+" ";
					}
					else
					{
						s1=s1+words[i]+" ";
					}
				}
				mesh.text=s1;
			}
			
		}
		else
			mesh.text = GetText(stringId);
			
		// Shrinks in steps of 0.001 until the rendered width no longer exceeds the collider's
		// width.
		if(mesh.gameObject.collider)
		{
			while(mesh.renderer.bounds.size.x > mesh.gameObject.collider.bounds.size.x)
			{
				mesh.characterSize -= 0.001f;
			}
		}
		
	}
	
	/// <summary>
	/// Only the collider-fit step of the helpers, applied to the mesh's current text.
	/// </summary>
	public static void ResizeMesh(TextMesh mesh)
	{
		if(mesh.gameObject.collider)
		{
			while(mesh.renderer.bounds.size.x > mesh.gameObject.collider.bounds.size.x)
			{
				mesh.characterSize -= 0.001f;
			}
		}
	}
	
	
	/// <summary>
	/// Variant used by LanguageChecker: a single font whose own material is always applied, with
	/// the same sizing, wrapping and fit steps.
	/// </summary>
	public static void GetTextWithFormatedMeshLanguageChecker(string stringId, TextMesh mesh, Font fontFamily, float sizeOfText = -1, float width = 0)
	{
		if(currentLanguage == SuportedLanguages.EN)
		{
			mesh.font = fontFamily;
			mesh.gameObject.renderer.material = fontFamily.material;				
		}
		else
		{
			mesh.font = fontFamily;
			mesh.gameObject.renderer.material = fontFamily.material;		
		}
		
		if(sizeOfText == -1)
			mesh.characterSize *= languageSizeAdjustment[(int)currentLanguage];
		else
			mesh.characterSize = (sizeOfText)*languageSizeAdjustment[(int)currentLanguage];
		
		if(width != 0)
		{
			if(currentLanguage == SuportedLanguages.JA || currentLanguage == SuportedLanguages.ZH || currentLanguage == SuportedLanguages.TH)
			{
				string s1=string.Empty;
				string s2=string.Empty;
				
				string t = GetText(stringId);
				
				for(int i = 0;i<t.Length;i++)
				{	
					s2+=t[i];//for each char
						
					mesh.text=s2;
				
					Vector3 rot = mesh.transform.eulerAngles;//cancel rotation
					mesh.transform.eulerAngles = new Vector3(0,0,0);
						
					float sizeofname = mesh.renderer.bounds.size.x;
					mesh.transform.eulerAngles = rot;
					if(sizeofname>width)
					{
						s2=t[i]+string.Empty; 
						s1+="\n"+t[i];
					}
					else
						s1+=t[i]+string.Empty;
				}
				mesh.text=s1;
				
			}
			else
			{
				string s1=string.Empty;
				string s2=string.Empty;
			
				string t = GetText(stringId);
				string[] words = t.Split(' ');
						
				for(int i = 0;i<words.Length;i++)//for each word
				{		
					s2+=words[i]+" ";
									
					mesh.text=s2;
						
					Vector3 rot = mesh.transform.eulerAngles;//cancel rotation
					mesh.transform.eulerAngles = new Vector3(0,0,0);
							
					float sizeofname = mesh.renderer.bounds.size.x;
					mesh.transform.eulerAngles = rot;
					if(sizeofname>width)
					{
						s2=words[i]+" "; 
						s1=s1+"\n"+words[i]+" ";
					}
					else
					{
						s1=s1+words[i]+" ";
					}
				}
				mesh.text=s1;
			}
			
		}
		else
			mesh.text = GetText(stringId);
			
		if(mesh.gameObject.collider)
		{
			while(mesh.renderer.bounds.size.x > mesh.gameObject.collider.bounds.size.x)
			{
				mesh.characterSize -= 0.001f;
			}
		}		
	}
}

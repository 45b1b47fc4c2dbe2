/*
 * Loads and saves the localisation table as XML, with a Languages root holding a SavedTexts list
 * of StringItem elements. Load deserialises a TextAsset from Resources/XML at runtime.
 * OnPrepareInfoToWrite and OnWriteLocalXML copy rows into SavedItems and serialise the whole
 * object to a file under Assets/DataBase.
 */
using System.IO;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

[XmlRoot("Languages")]
public class LanguageXMLManager : ScriptableObject
{
	[XmlArray("SavedTexts"), XmlArrayItem("StringItem")]
	public List<LanguageXMLColumns> SavedItems = new List<LanguageXMLColumns>();
	
	private TextAsset xmlDefinition;
	private string fileName;
	
	/// <summary>
	/// Returns null and logs when the asset is missing, so callers such as TextManager.ReadXML end
	/// up with a null table.
	/// </summary>
	public static LanguageXMLManager Load(string xmlName)
	{
		XmlSerializer serializer = new XmlSerializer(typeof(LanguageXMLManager));
		TextAsset xmlDefinition = Resources.Load<TextAsset>("XML/"+xmlName);
		
		if(xmlDefinition)
		{
			StringReader sr=new StringReader(xmlDefinition.text);
			LanguageXMLManager output = serializer.Deserialize(sr) as LanguageXMLManager;
			sr.Close();
			return output;	
		}
		else
		{	
			Debug.Log("ERROR!!! "+xmlName+" was not found in Resources/XML");
		}
		return null;
	}
	
	/// <summary>
	/// Appends copies of each row. Existing items are kept, so calling it twice with the same list
	/// stores every row twice.
	/// </summary>
	public void OnPrepareInfoToWrite(List<LanguageXMLColumns> listToAdd)
	{
		for(int i=0;i<listToAdd.Count;i++)
		{
			LanguageXMLColumns lxc = new LanguageXMLColumns();
			
			lxc.StringID =  listToAdd[i].StringID;
			lxc.EN =  listToAdd[i].EN;
			lxc.FR =  listToAdd[i].FR;
			lxc.ES =  listToAdd[i].ES;
			lxc.DE =  listToAdd[i].DE;
			lxc.IT =  listToAdd[i].IT;
			lxc.RU =  listToAdd[i].RU;
			lxc.JA =  listToAdd[i].JA;
			lxc.KO =  listToAdd[i].KO;
			lxc.ZH =  listToAdd[i].ZH;
			lxc.SV =  listToAdd[i].SV;
			lxc.TH =  listToAdd[i].TH;
			lxc.PL =  listToAdd[i].PL;
			lxc.PT =  listToAdd[i].PT;
			lxc.AR =  listToAdd[i].AR;
			
			SavedItems.Add (lxc);
		}
	}
	
	public void OnWriteLocalXML(string name = "GameTextXML")
	{
		Debug.Log("DataBase write "+SavedItems.Count+" items to: "+name);
		
		// The path is relative to the process working directory, and FileMode.Create replaces any
		// existing file of that name.
		string locationAndName = Path.Combine(System.Environment.CurrentDirectory,"Assets/DataBase/"+name+".xml");
		Debug.Log(locationAndName);
		
		XmlSerializer serializer = new XmlSerializer(typeof(LanguageXMLManager));
		FileStream stream = new FileStream(locationAndName, FileMode.Create); 
		StreamWriter sw=new StreamWriter(stream, System.Text.Encoding.UTF8);
		
		serializer.Serialize(sw, this);
		stream.Close();
		
		Debug.Log("done writing");
	}
}

/*
 * Gives static typed access to PlayerPrefs, keyed by the name of a SavedItems member. Each Save
 * overload writes its value and flushes it to disk. Each Load overload returns the stored value;
 * if the key is missing, it first writes the default and returns that default. Bool and
 * float-array values go through PlayerPrefsX, but existence is still checked with
 * PlayerPrefs.HasKey. The string and bool Load overloads write a missing default without calling
 * PlayerPrefs.Save, unlike the int, float and array ones.
 */
using UnityEngine;

public class SaveManager : MonoBehaviour {
	/// <summary>
	/// Member names become the storage keys through ToString, so renaming a member leaves its
	/// previously saved value unreachable.
	/// </summary>
	public enum SavedItems {            
		MusicVolume,
		FxVolume,
		LevelTime,
		CurrentLevel,
		LevelDamage,
		LevelBullets,
		Lang,
		Quality,
		Submit
	};
	
	/// <summary>
	/// DeleteAll removes every PlayerPrefs key, including any not listed in SavedItems.
	/// </summary>
	public static void ClearSave(){
		PlayerPrefs.DeleteAll();
	}
	#region STRING
	public static void Save(SavedItems itemToSave,string value){
		PlayerPrefs.SetString(itemToSave.ToString(),value);
		PlayerPrefs.Save ();
		Debug.Log (itemToSave+" value saved "+value);
	}
	  
	/// <summary>
	/// Writing the default on a miss makes HasKey true on later calls, so the default is stored
	/// once and then read back.
	/// </summary>
	public static void Load(SavedItems itemToLoad, out string returnValue,string defaultValue){
		if (!PlayerPrefs.HasKey (itemToLoad.ToString ())) {
			Debug.Log("Error: "+itemToLoad.ToString()+" does not exist-> set default value: "+defaultValue);
			PlayerPrefs.SetString(itemToLoad.ToString(),defaultValue);
			returnValue = defaultValue;
		}else{
			returnValue=PlayerPrefs.GetString (itemToLoad.ToString ());
		}
		  
	}
	#endregion
	#region BOOL
	public static void Save(SavedItems itemToSave,bool value){
		PlayerPrefsX.SetBool(itemToSave.ToString(),value);
		PlayerPrefs.Save ();
		Debug.Log (itemToSave+" value saved "+value);
	}
	  
	public static void Load(SavedItems itemToLoad, out bool returnValue,bool defaultValue){
		if (!PlayerPrefs.HasKey (itemToLoad.ToString ())) {
			Debug.Log("Error: "+itemToLoad.ToString()+" does not exist-> set default value: "+defaultValue);
			PlayerPrefsX.SetBool(itemToLoad.ToString(),defaultValue);
			returnValue = defaultValue;
		}else{
			returnValue=PlayerPrefsX.GetBool (itemToLoad.ToString ());
		}
		  
	}
	#endregion
	
	#region INT
	public static void Save(SavedItems itemToSave,int value){
		PlayerPrefs.SetInt(itemToSave.ToString(),value);
		PlayerPrefs.Save ();
		Debug.Log (itemToSave+" value saved "+value);
	}
	  
	/// <summary>
	/// With no default given, a missing int key is stored and returned as 0.
	/// </summary>
	public static void Load(SavedItems itemToLoad, out int returnValue,int defaultValue=0){
		if (!PlayerPrefs.HasKey (itemToLoad.ToString ())) {
			Debug.Log("Error: "+itemToLoad.ToString()+" does not exist-> set default value: "+defaultValue);
			PlayerPrefs.SetInt(itemToLoad.ToString(),defaultValue);
			PlayerPrefs.Save ();
			returnValue = defaultValue;
		}else{
			returnValue=PlayerPrefs.GetInt (itemToLoad.ToString ());
		}
		  
	}
	#endregion
	
	#region FLOAT
	public static void Save(SavedItems itemToSave,float value){
		PlayerPrefs.SetFloat (itemToSave.ToString (), value);
		PlayerPrefs.Save ();
	}
	  
	/// <summary>
	/// With no default given, a missing float key is stored and returned as 2.
	/// </summary>
	public static void Load(SavedItems itemToLoad, out float returnValue,float defaultValue=2){
		if (!PlayerPrefs.HasKey (itemToLoad.ToString ())) {
			Debug.Log("Error: "+itemToLoad.ToString()+" does not exist-> set default value: "+defaultValue);
			PlayerPrefs.SetFloat(itemToLoad.ToString(),defaultValue);
			PlayerPrefs.Save ();
			returnValue = defaultValue;
		}else{
			returnValue=PlayerPrefs.GetFloat (itemToLoad.ToString ());
		}
		  
	}
	#endregion
	
	#region FLOAT_ARRAY
	public static void Save(SavedItems itemToSave,float[] value){
		PlayerPrefsX.SetFloatArray (itemToSave.ToString (), value);
		PlayerPrefs.Save ();
		Debug.Log (itemToSave+" value saved "+value);
	}
	  
	/// <summary>
	/// When the key is missing, a zero-filled array of the given length is stored; for example,
	/// length 3 stores {0,0,0}.
	/// </summary>
	public static void Load(SavedItems itemToLoad, out float[] returnValue,int length=1){
		if (!PlayerPrefs.HasKey (itemToLoad.ToString ()) ) {
			Debug.Log("Error: "+itemToLoad.ToString()+" does not exist-> set default value");
			float[] holder=new float[length];
			PlayerPrefsX.SetFloatArray(itemToLoad.ToString(),holder);
			PlayerPrefs.Save();
			
		}
		// Both branches end by reading back through PlayerPrefsX, so the returned array is always
		// what is stored.
		returnValue=PlayerPrefsX.GetFloatArray (itemToLoad.ToString ());
	}
	#endregion
}

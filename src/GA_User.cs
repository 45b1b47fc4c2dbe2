/*
 * Collects the known details of a new user into a hashtable keyed by server field names and queues
 * them as one GA_User event. The public overloads differ only in how many values they accept, and
 * pass null for the rest to CreateNewUser. That method skips each null value, an Unknown gender
 * and a birth year of 0. If nothing is left, a warning is logged and nothing is queued.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Security.Cryptography;

/// <summary>
/// Holds no state; each call builds and queues a fresh event.
/// </summary>
public class GA_User {
	
	/* INTERNAL USE */
	public GA_User () {}
	/// <summary>
	/// Short overload: all device and install fields are passed as null, so only gender, birth year
	/// and friend count can reach the queue.
	/// </summary>
	public void NewUser(Gender gender, int? birth_year, int? friend_count ) {
		
		CreateNewUser( gender, birth_year, friend_count, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null );
		
	}
	
	/// <summary>
	/// Device overload: the install and Facebook fields are null, while android_adID is still
	/// forwarded in the last slot.
	/// </summary>
	public void NewUser(Gender gender, int? birth_year, int? friend_count, string ios_id, string android_id, string platform, string device, string os, string osVersion, string sdk, string android_adID)
	{
		CreateNewUser(gender, birth_year, friend_count, ios_id, android_id, platform, device, os, osVersion, sdk, null,  null, null, null, null, null, null, android_adID );
	}
	
	public void NewUser(Gender gender, int? birth_year, int? friend_count, string ios_id, string android_id, string platform, string device, string os, string osVersion, string sdk, string installPublisher, string installSite, string installCampaign, string installAdgroup, string installAd, string installKeyword, string facebookID, string android_adID)
	{
		CreateNewUser(gender, birth_year, friend_count, ios_id, android_id, platform, device, os, osVersion, sdk, installPublisher,  installSite, installCampaign, installAdgroup, installAd, installKeyword, facebookID, android_adID );
	}
	
	void CreateNewUser(Gender gender, int? birth_year, int? friend_count, string ios_id, string android_id, string platform, string device, string os, string osVersion, string sdk, string installPublisher, string installSite, string installCampaign, string installAdgroup, string installAd, string installKeyword, string facebookID, string android_adID )
	{
		Hashtable localFields	= new Hashtable();			// Make a temp hashtable
		
		// Gender is stored as a single char, M or F, while every other value is a string; Unknown
		// adds no field.
		if ( gender == Gender.Male ) { localFields.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.Gender], 'M'); }	// Convert and add to temp hashtable
		else if ( gender == Gender.Female ) { localFields.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.Gender], 'F'); }
		// A birth year of 0 counts as missing, but a friend count of 0 is still sent, as the
		// string "0".
		if ( birth_year != null && birth_year != 0 ) { localFields.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.Birth_year], birth_year.ToString()); }
		if ( friend_count != null ) { localFields.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.Friend_Count], friend_count.ToString()); }
		if ( ios_id != null ) { localFields.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.Ios_id], ios_id); }
		if ( android_id != null ) { localFields.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.Android_id], android_id); }
		if ( platform != null ) { localFields.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.Platform], platform); }
		if ( device != null ) { localFields.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.Device], device); } 
		if ( os != null ) { localFields.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.Os], os); }
		if ( osVersion != null ) { localFields.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.OsVersion], osVersion); }
		if ( sdk != null ) { localFields.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.Sdk], sdk); }
		if ( installPublisher != null ) { localFields.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.InstallPublisher], installPublisher); }
		if ( installSite != null ) { localFields.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.InstallSite], installSite); }
		if ( installCampaign != null ) { localFields.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.InstallCampaign], installCampaign); }
		if ( installAdgroup != null ) { localFields.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.InstallAdgroup], installAdgroup); }
		if ( installAd != null ) { localFields.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.InstallAd], installAd); }
		if ( installKeyword != null ) { localFields.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.InstallKeyword], installKeyword); }
		if ( facebookID != null ) { localFields.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.FacebookID], facebookID); }
		if ( android_adID != null ) { localFields.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.AndroidAdID], android_adID); }
		
		
		// Example: NewUser(Gender.Unknown, null, null) adds nothing, so this branch returns before
		// the queue is touched.
		if (localFields.Count == 0)
		{
			GA.LogWarning("GA: No data to send with NewUser event; event will not be added to queue");
			return;
		}
		GA_Queue.AddItem(localFields, GA_Submit.CategoryType.GA_User, false);
	}
	
	/// <summary>
	/// Unknown is listed first, so default(Gender) is Unknown.
	/// </summary>
	public enum Gender {Unknown, Male, Female};		// Valid genders
};

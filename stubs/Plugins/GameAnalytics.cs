// Stand-in for the GameAnalytics plugin: design events and user items go into a queue that can be
// read; nothing is sent anywhere.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GA
{
	public static GA_API API = new GA_API();
	public static void LogWarning(string message) { Debug.LogWarning(message); }
}

public class GA_API
{
	public GA_Design Design = new GA_Design();
}

public class GA_Design
{
	public void NewEvent(string eventName)
	{
		Hashtable fields = new Hashtable();
		fields.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.EventID], eventName);
		GA_Queue.AddItem(fields, GA_Submit.CategoryType.GA_Event, false);
	}
}

public class GA_Submit
{
	public enum CategoryType { GA_Event, GA_User }
}

public class GA_ServerFieldTypes
{
	public enum FieldType { EventID, Gender, Birth_year, Friend_Count, Ios_id, Android_id, Platform, Device, Os, OsVersion, Sdk, InstallPublisher, InstallSite, InstallCampaign, InstallAdgroup, InstallAd, InstallKeyword, FacebookID, AndroidAdID }

	// Each field type is sent under a key of its own: its name in lower case.
	public static readonly Dictionary<FieldType, string> Fields = new Dictionary<FieldType, string>();

	static GA_ServerFieldTypes()
	{
		foreach (FieldType type in Enum.GetValues(typeof(FieldType))) Fields.Add(type, type.ToString().ToLowerInvariant());
	}
}

public class GA_Queue
{
	public static List<GA_Queue> Items = new List<GA_Queue>();
	public Hashtable Fields;
	public GA_Submit.CategoryType Category;

	public static void AddItem(Hashtable parameters, GA_Submit.CategoryType type, bool stack)
	{
		Items.Add(new GA_Queue { Fields = parameters, Category = type });
		Debug.Log("GA queued " + type + " with " + parameters.Count + " fields");
	}
}

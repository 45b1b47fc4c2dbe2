/*
 * Builds the story screen when it starts. It shows a bottom banner ad and sets the car upgrade
 * tier from the current level. It fills each reached zone with its time against the zone's maximum
 * and marks the later zones locked, then writes the zone titles and story text. Update handles
 * button releases and Escape: Start goes on to the upgrades or level select screen, while Back or
 * Escape fades the music and sets the flags to return to the title. All navigation happens through
 * static ProjectReferences fields.
 */
using UnityEngine;

public class StoryScreenManager : MonoBehaviour {
	int zone;
	// Use this for initialization
	void Start () {
		ProjectReferences.AdvertisementManagerRef.ShowBannerAdd(AdsSettings.bannerInterface, AdmobAd.BannerAdType.Universal_Banner_320x50, AdmobAd.AdLayout.Bottom_Left,0, 0);
	
		// The checks run in sequence so the highest matching tier wins. Level 7 first sets tier 1,
		// then tier 2; level 1 leaves the tier unchanged.
		if(ProjectReferences.currentLevel>1){
			ProjectReferences.currentCarUpgrade=1;
		}if(ProjectReferences.currentLevel>5){
			ProjectReferences.currentCarUpgrade=2;
		}if(ProjectReferences.currentLevel>10){
			ProjectReferences.currentCarUpgrade=3;
		}
			// Integer division groups five levels per zone: playable levels 1–5 give 0, 6–10 give
			// 1, and 11–15 give 2.
			zone=(ProjectReferences.playableLevel-1)/5;
			Debug.Log(zone);
			// For reached zones, the locked overlay "Loc"+i is removed and the time labels are
			// filled in.
			for(int i=0;i<=zone;i++){
				Destroy(GameObject.Find("Loc"+i));
				TextMesh time=GameObject.Find("Text_Loc"+i+"_Time1_Unlocked").GetComponent<TextMesh>();
				TextManager.GetTextWithFormatedMesh ("id_timeToComplete", time, ProjectReferences.SuportedFontsRef.fontGui,-1,3,true);
				time.text=time.text.ToUpper();
				TextManager.ResizeMesh(time);
				
				float currentZoneTime,maxZoneTime;
				Debug.Log("aaa"+(i+1)*5);
				// (i+1)*5 is the last level of the zone, for example 10 for zone 1.
				ProjectReferences.GameManagerRef.CalculateLevelTimes((i+1)*5,out currentZoneTime, out maxZoneTime,false);
				// Shown in red when the accumulated time exceeds the zone's allowed maximum.
				if(currentZoneTime>maxZoneTime){
					GameObject.Find("Text_Loc"+i+"_Time2_Unlocked").GetComponent<TextMesh>().color=Color.red;
				}
				GameObject.Find("Text_Loc"+i+"_Time2_Unlocked").GetComponent<TextMesh>().text=ProjectReferences.TimeManagerRef.GetFormatedTime(currentZoneTime)+"/"+ProjectReferences.TimeManagerRef.GetFormatedTime(maxZoneTime);
			}
			// Zones past the reached one, up to zone 2, lose their unlocked panel and show the
			// localized locked label.
			for(int i=zone+1;i<=2;i++){
				Destroy(GameObject.Find("Loc"+i+"_Unlocked"));
				TextMesh time=GameObject.Find("Text_Loc"+i+"_Locked").GetComponent<TextMesh>();
				TextManager.GetTextWithFormatedMesh ("id_locked", time, ProjectReferences.SuportedFontsRef.fontGui,-1,0,true);
				time.text=time.text.ToUpper();
				TextManager.ResizeMesh (time);
			}
			

		TextManager.GetTextWithFormatedMesh ("id_zone0", transform.FindChild("Location1_Text").GetComponent<TextMesh>(), ProjectReferences.SuportedFontsRef.fontInterfete,-1,0,true);
		TextManager.GetTextWithFormatedMesh ("id_zone1", transform.FindChild("Location2_Text").GetComponent<TextMesh>(), ProjectReferences.SuportedFontsRef.fontInterfete,-1,0,true);
		TextManager.GetTextWithFormatedMesh ("id_zone2", transform.FindChild("Location3_Text").GetComponent<TextMesh>(), ProjectReferences.SuportedFontsRef.fontInterfete,-1,0,true);
			
		if(ProjectReferences.dontAllowNextZone){
			TextManager.GetTextWithFormatedMesh ("id_zoneNotComplete", transform.FindChild("Text_Story").GetComponent<TextMesh>(), ProjectReferences.SuportedFontsRef.fontGui,-1,8.5f,true);
			// The flag is reset after one use, so the "zone not complete" message appears only
			// once.
			ProjectReferences.dontAllowNextZone=false;
		}else{
			// The story text key follows the upgrade tier, from id_story0 to id_story3.
			TextManager.GetTextWithFormatedMesh ("id_story"+ProjectReferences.currentCarUpgrade, transform.FindChild("Text_Story").GetComponent<TextMesh>(), ProjectReferences.SuportedFontsRef.fontGui,-1,8.5f,true);
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Escape alone also enters this block, and the inner checks then decide which action
		// applies.
		if(ProjectReferences.ClickManagerRef.ButtonReleased() || Input.GetKeyDown (KeyCode.Escape)){		
			if(ProjectReferences.ClickManagerRef.GetClickedObjName()=="Button_StartGame"){

				Debug.Log("Play");
				ProjectReferences.SoundManagerRef.AddFxSound("Button_Arrows",1,false);			
				ShowNextInterface(); 
			}			
			if(ProjectReferences.ClickManagerRef.GetClickedObjName()=="Button_Back" || Input.GetKeyDown (KeyCode.Escape)){
				ProjectReferences.SoundManagerRef.AddFxSound("Button_Arrows",1,false);	
				ProjectReferences.SoundManagerRef.FadeOutLoop();
				ProjectReferences.destroyCurrentLevel=true;
				ProjectReferences.showTitleScreen=true;
				ProjectReferences.loadTitle=true;
			}
		}
		
	}
	
	void ShowNextInterface(){
		// Levels 2, 6 and 11 start new upgrade tiers. The upgrades screen is shown only the first
		// time each is reached, tracked in carUpgrade.
		if(ProjectReferences.currentLevel==2 || ProjectReferences.currentLevel==6 || ProjectReferences.currentLevel==11){			
			if(!ProjectReferences.carUpgrade[ProjectReferences.currentLevel]){
				ProjectReferences.carUpgrade[ProjectReferences.currentLevel]=true;
				ProjectReferences.showUpgradesScreen=true;
			}else{
				ProjectReferences.showLevelSelect=true;
			}
		}else{
			ProjectReferences.showLevelSelect=true;
		}
	}
	
}

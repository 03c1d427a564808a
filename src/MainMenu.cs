/*
 * Drives the main menu scene by switching which panel is visible as the player moves between the
 * main panel, gun selection, environment and level selection, and by showing or removing AdsScript
 * ads at each step. Persistent state lives in PlayerPrefs: "ModeLevel" picks the mode scroll,
 * "<n>unlocked" and "<gunId>" string flags hide lock overlays, "totalscore" is the coin balance,
 * and "level" and "GunSelect" carry the choices into GameScene. The static isLevelSelection and
 * isMainMenu flags, read but never assigned here, decide in Start which panel opens. SetLevel ends
 * the flow by starting Loadding, which loads GameScene after about 1.5 seconds.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
  
public class MainMenu : MonoBehaviour {

public GameObject[] levelsButtons;
public GameObject[] lockButtons;
public GameObject[] gunSpex;
public GameObject[] gunslockButtons;
public GameObject[] modeScrolls;

public GameObject settingPanel;
public GameObject loadingPanel;
public GameObject gunSelectonalPanel;
public GameObject mainPanel;
public GameObject levelSelectionPanel;
public GameObject quitButton;
public GameObject enviromentPanel; 

public static bool isLevelSelection;
public static bool isMainMenu;


//Coins
int[] lockGunsPrice = { 1500, 2500 };
public static bool isPlay; 
public Text[] gunsBuyText;
public Text[] totalScoreText;

string levelStr;
int totalScore = 0; 

// Use this for initialization
void Start () {

		AdsScript.ShowTopRightNativeAd();
		AdsScript.ShowBottomRightNativeAd();
       
		// The left-side native ads replace the right-side ones and the saved mode's scroll
		// reopens; GetInt returns 0 when ModeLevel was never saved, so modeScrolls needs at least
		// one entry.
		if(isLevelSelection){

			AdsScript.RemoveTopRightNativeAd();
			AdsScript.RemoveBottomRightNativeAd();
			AdsScript.ShowTopLeftNativeAd();
			AdsScript.ShowBottomLeftNativeAd();
			levelSelectionPanel.SetActive(true);
			mainPanel.SetActive(false);
			modeScrolls[PlayerPrefs.GetInt("ModeLevel")].SetActive(true);
          }
        else if(isMainMenu){
			
			levelSelectionPanel.SetActive(false);
			mainPanel.SetActive(true);
			modeScrolls[PlayerPrefs.GetInt("ModeLevel")].SetActive(false);
        }

        print(PlayerPrefs.GetString(1 + "unlocked"));
        
		// Starts at 1, so level 0's lock is never hidden here; a stored value of exactly "true"
		// under a key such as "3unlocked" hides lockButtons[3], and lockButtons must be at least
		// as long as levelsButtons.
		for(int i = 1; i< levelsButtons.Length; i++)
		{
			    levelStr = PlayerPrefs.GetString(i+"unlocked");
				if(levelStr.Equals("true"))
				{
					  lockButtons[i].SetActive(false);
				}
		}
		
		for(int i = 0; i< gunslockButtons.Length; i++)
		{
			  // Gun flags use the bare index as key, e.g. "1", the same key BuyGun writes after a
			  // purchase.
			  if(PlayerPrefs.GetString("" + i).Equals("true"))
			  {
					gunslockButtons[i].SetActive(false);
			  }
		}

		    gunsBuyText[0].text = "" + lockGunsPrice[0];
		    gunsBuyText[1].text = "" + lockGunsPrice[1];
		    gunSelectonalPanel.SetActive(false);
			// Runs after the branches above and overrides their mainPanel setting: the panel is
			// shown unless isLevelSelection is true.
			mainPanel.SetActive(!isLevelSelection);
		
		} 


void Update(){
	
			// Re-reading every frame lets the label pick up BuyGun's deductions without a separate
			// refresh.
			totalScoreText[0].text = "" + PlayerPrefs.GetInt ("totalscore"); 
	
}

 public void SetLevel(int gameLevel){

  	AdsScript.RemoveTopLeftNativeAd();
	AdsScript.RemoveBottomLeftNativeAd();

    isPlay = true;
	PlayerPrefs.SetInt("level",gameLevel);
	StartCoroutine("Loadding");
}

public void SetMode(int modeLevel)
{
	  isPlay = true;
	  PlayerPrefs.SetInt("ModeLevel",modeLevel);
	  modeScrolls[modeLevel].SetActive(true);
	  levelSelectionPanel.SetActive(true);
}

public void MainToGunSelection(){
	
	AdsScript.RemoveTopRightNativeAd();
	AdsScript.ShowSmartBanner();
	AdsScript.RemoveBottomRightNativeAd();

	gunSelectonalPanel.SetActive(true);
	mainPanel.SetActive(false);
	quitButton.SetActive(false);
	
}

public void RateUs(){
		Application.OpenURL ("market://details?id=com.example.helicoptershooter");
	}

public void GunSelectionToMenu(){
	
	AdsScript.ShowStartApp();
	AdsScript.RemoveSmartBanner();
	AdsScript.ShowTopRightNativeAd();
	AdsScript.ShowBottomRightNativeAd();

	gunSelectonalPanel.SetActive(false);
	mainPanel.SetActive(true);
	quitButton.SetActive(true);

}

public void EnviromentToGunSelection(){

	AdsScript.ShowStartApp();
	AdsScript.ShowSmartBanner();
	AdsScript.RemoveTopLeftNativeAd();
	AdsScript.RemoveBottomLeftNativeAd();
	
	enviromentPanel.SetActive(false);
	gunSelectonalPanel.SetActive(true);
}

public void LevelSelectionToEnviroment()
{
	   levelSelectionPanel.SetActive(false);
	   enviromentPanel.SetActive(true);
	   mainPanel.SetActive(false);
	   modeScrolls[PlayerPrefs.GetInt("ModeLevel")].SetActive(false);
}

public void SettingPanel(bool state){
	if(state){
		settingPanel.SetActive(true);
	
	}
	else{
		settingPanel.SetActive(state);
	}
}

public void  Sound(bool mutedSound)
{
	if(!mutedSound )
	{
	  AudioListener.volume = 1;
	  mutedSound = true;
	}else{
	  AudioListener.volume = 0; 
	  mutedSound = false;
	}
}

public void  Music(bool mutedMusic)
{
	if(!mutedMusic )
	{
	  AudioListener.volume = 1;
	  mutedMusic = true;
	}else{
	  AudioListener.volume = 0; 
	  mutedMusic = false;
	}
}


public void Quit(){
	
	Application.Quit();
}

public void LockLevel(int levelLock)
{
	iTween.ScaleTo(lockButtons[levelLock], iTween.Hash( "x", "1", "y", "1", "z", "1"));
}

public void GunSelection(int index)
{

		// Any index other than 0, 1 or 2 changes nothing; gunSpex needs at least three entries.
		if(index == 0)
		{
			gunSpex[0].SetActive(true);
			gunSpex[1].SetActive(false);
			gunSpex[2].SetActive(false);
		}

		if(index == 1)
		{
			gunSpex[0].SetActive(false);
			gunSpex[1].SetActive(true);
			gunSpex[2].SetActive(false);
		}

		if(index == 2)
		{
			gunSpex[0].SetActive(false);
			gunSpex[1].SetActive(false);
			gunSpex[2].SetActive(true);
		}
		
}


public void BuyGun(int gunId)
{
   	totalScore = PlayerPrefs.GetInt("totalscore");
	
	// Short of coins, nothing changes. With 2000 coins, gun 0 (1500) leaves 500 saved and hides
	// the child named "Buy"; gun 1 (2500) is refused.
	if(totalScore >= lockGunsPrice[gunId])
	{
		totalScore -= lockGunsPrice[gunId];
		PlayerPrefs.SetInt("totalscore", totalScore);
		GameObject buyButton = gunslockButtons[gunId].transform.Find("Buy").gameObject;
		buyButton.SetActive(false);
    	PlayerPrefs.SetString("" + gunId, "true"); 
	}
}


public void GunSelectionPlay(int playGunId){

		AdsScript.ShowTopLeftNativeAd();
		AdsScript.ShowBottomLeftNativeAd();
		PlayerPrefs.SetInt("GunSelect", playGunId);
		gunSelectonalPanel.SetActive(false);
	    enviromentPanel.SetActive(true);  
		AdsScript.RemoveSmartBanner();

	}


 public void PrivacyPolicy(){
	
		Application.OpenURL ("https://examplestudio.example/games/");
	}

 
 public void MoreGames(){
	
		Application.OpenURL ("https://play.google.com/store/search?q=examplestudio&hl=en");
	}
	 
IEnumerator Loadding()
{
		loadingPanel.SetActive(true);
		AdsScript.ShowCenterNativeAd();
 
		// Waits 0.5 s before AdsScript.ShowAdmob, then 1 s more before the centre native ad is
		// removed and GameScene loads.
		yield return new WaitForSeconds(0.5f);
		AdsScript.ShowAdmob();  

		yield return new WaitForSeconds(1f);			

		print("loading main scene");
		AdsScript.RemoveCenterNativeAd();
	    SceneManager.LoadScene("GameScene");
}

}

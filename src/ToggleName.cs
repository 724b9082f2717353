using UnityEngine;
using UnityEngine.UI;
using GooglePlayGames;
//toggles the in-game setting once the parent button is pressed.
//dependent on it having a correctly configured toggle
public class ToggleName : MonoBehaviour {
	public string onText;
	public string offText;
	
	public string optionToToggle; //the constant to change
	public bool defltOn; //if constant does not exist, use this
	//ui
	Text text;
	
	// Use this for initialization
	void Start () {
		text = gameObject.GetComponent<Text>();
		Toggle toggle = GetComponentInChildren<Toggle>();
		// On first run the default is written, so the read below always finds a value.
		if(!PlayerPrefs.HasKey(optionToToggle)){
			if(defltOn){
				PlayerPrefs.SetString(optionToToggle,"on");
			}else{
				PlayerPrefs.SetString(optionToToggle, "off");
			}
		}
		// Any stored value other than "on" reads as off.
		toggle.isOn = PlayerPrefs.GetString(optionToToggle) == "on";
		text.text = toggle.isOn ? onText : offText;
		
		// Sign-in changes only happen here at startup. UpdateText just saves the choice, so it
		// takes effect the next time Start runs.
		if(optionToToggle == "online"){
			if(toggle.isOn){
				PlayGamesPlatform.Activate();
				LeaderBoards.Authenticate();
			}else if(LeaderBoards.authenticated){
				LeaderBoards.authenticated = false;
				((PlayGamesPlatform)Social.Active).SignOut();
			}
		}
	}
	
	//When the toggler button is pressed
	public void UpdateText(bool on){
		//set and save new setting
		string newSetting = on ? "on" : "off"; 
		PlayerPrefs.SetString(optionToToggle, newSetting);
		//update the name shown
		text.text = on ? onText : offText;
	}
}

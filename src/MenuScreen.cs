using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
//Stores Canvas Menus, called Screens in a Dictionary for easy navigation.
public class MenuScreen: MonoBehaviour
{
	//string is the name of the screen, by which it will  be identified
	public static Dictionary<string, RectTransform> screens;
	public string screenName; //screen being referenced
	public bool init; //set on the first screen, which creates the dictionary
	void Awake(){
		// Only one screen should set init. Every Awake runs before any Start, so the dictionary
		// exists before screens register, and a second init screen would replace it and become
		// current.
		if(init)
		{
			screens = new Dictionary<string, RectTransform>();
			MenuNav.current = GetComponent<RectTransform>();
			MenuNav.target = MenuNav.current;
		}else{
			//disable menus that are not the current one
			Button[] btns = GetComponentsInChildren<Button>();
			for(int i = 0; i < btns.Length; i++){
				btns[i].interactable = false;
			}
		}
	}
	
	void Start(){
		// With duplicate names, the first screen to register keeps the name and later ones are
		// ignored.
		if(!screens.ContainsKey(screenName)){
			screens.Add(screenName, GetComponent<RectTransform>());
		}
	}
	
	//iterates through all screens and enables buttons of current
	public static void enableButtons(RectTransform rt){
		string currentName = rt.GetComponent<MenuScreen>().screenName;
		//get keys
		string[] names = new string[screens.Count];
		screens.Keys.CopyTo(names, 0);
		RectTransform screen;
		for(int j = 0; j < names.Length; j++){
			//check if screen exists
			if(screens.TryGetValue(names[j], out screen)){
				//get buttons on screen and set interactable to true for the current one and false for others
				Button[] btns = screen.GetComponentsInChildren<Button>();
				for(int i = 0; i < btns.Length; i++){
					// Screens are matched by name, not by reference, so only buttons on the screen
					// registered as currentName become interactable.
					btns[i].interactable = (names[j] == currentName);
				}
				
			}
		}
	}
}

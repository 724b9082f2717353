using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
public class MenuNav: MonoBehaviour
{
	public static MenuNav currentMenuNav;
	public float speed;
	
	// the number of the currently selected button in the buttons array
	int currentID;
	int selectedID;
	
	// the array of buttons
	static Button[] buttons;
	static bool released;
	int dir;
	float accel;
	static bool mouseReleased;
	static Button nullBtn;
	//currently and next on-screen menu
	public static RectTransform current;
	public static RectTransform target;
	
	//called by the buttons in order to transition between menus
	public void Navigate(string param){
		// Ignores presses while a slide is still running, because current and target only match
		// again once the transition has finished.
		if(current != target){return;}
		if(param == "quit"){Quit();}
		// The last character of param sets the direction: a trailing "0" slides left (dir -1),
		// anything else slides right, and the rest is the screen name. For example, "Options1"
		// opens "Options" from the right.
		dir = param.EndsWith("0") ? -1 : 1;
		string targetName = param.Remove(param.Length - 1, 1);
		RectTransform nextScreen;
		if(MenuScreen.screens.TryGetValue(targetName, out nextScreen)){
			current = target;
			target = nextScreen;
			// The incoming screen starts 1000 units off to the side it enters from.
			target.localPosition = (Vector3.right * dir) * 1000;
			accel = 0;
		}
	}
	
	//called by the buttons to toggle parameters
	public void ToggleChild(GameObject g){
		Toggle toggle = g.GetComponentInChildren<Toggle>();
		toggle.isOn = !toggle.isOn; //invert toggle
		//update word displayed by the toggler
		g.GetComponent<ToggleName>().UpdateText(toggle.isOn);
	}
	
	//called to quit the application
	public void Quit(){
		Application.Quit();
	}
	
	void Start(){
		currentMenuNav = this;
		buttons = current.GetComponentsInChildren<Button>();
		currentID = selectedID = 0;
		mouseReleased = released = true;
		nullBtn = GameObject.Find("NullButton").GetComponent<Button>();
	}
	
	void Update(){
		//animate changes between menus
		if(current != target){
			accel += Time.deltaTime;
			// The blend factor 1 - 1/(1+k) grows with accel squared, so the slide starts slowly
			// and speeds up. The outgoing screen moves at three times the incoming rate.
			current.localPosition = Vector3.Lerp (current.localPosition, (Vector3.left * dir) * 1000, 1 - 1 / (1+3*accel*accel*speed*Time.deltaTime));
			target.localPosition = Vector3.Lerp (target.localPosition, Vector3.zero, 1 - 1 / (1+accel*accel*speed*Time.deltaTime));
			//move the two menus into position
			if(Vector3.Distance(target.localPosition, Vector3.zero) < .5f){
				target.localPosition = Vector3.zero;
				// The old screen is parked 1000 units up, out of view.
				current.localPosition = Vector3.up*1000;
				current = target;
				//disable the old menu and enable the new one
				MenuScreen.enableButtons(current);
				//update stuff
				buttons = current.GetComponentsInChildren<Button>();
				currentID = selectedID = 0;
				// Each screen needs at least one Button, or indexing the first one throws.
				buttons[0].Select();
				mouseReleased = true;
			}
		}
		
		//allow the mouse to select the non-button so that we can go back to mouse control
		if(mouseReleased){
			// Mouse movement above 0.05 on either axis hands control to the mouse by selecting the
			// hidden NullButton, so no real button stays highlighted.
			if(Mathf.Abs(Input.GetAxis("Mouse X")) > .05f || Mathf.Abs(Input.GetAxis("Mouse Y")) > 0.05f){
				currentID = selectedID = 0;
				nullBtn.interactable = true;
				nullBtn.Select();
				mouseReleased = false;
			}
		}
		
		//receive input to control buttons
		if(!mouseReleased){
			if(down () || up()){
				//stop the mouse and reset to first button
				selectedID = currentID = 0;
				buttons[0].Select();
				nullBtn.interactable = false;
				mouseReleased = true;
				// Cleared so the held key that took control back does not also step the selection
				// until it is let go.
				released = false;
			}	
		}else if(down()){
			//change buttons
			if(released){selectedID = selectedID + 1 >= buttons.Length ? 0 : selectedID + 1; released = false;}
		}else if(up()){
			//change buttons
			if(released){selectedID = selectedID - 1 < 0 ? buttons.Length -1 : selectedID - 1; released = false;}
		}else{
			//nothing pressed
			released = true;
		}
		
		//select the button that is being moused over
		if(mouseReleased && selectedID != currentID){
			// A destroyed Button compares equal to null in Unity, so the list is rebuilt from the
			// current screen before selecting.
			if(buttons[selectedID] == null){
				buttons = current.GetComponentsInChildren<Button>();
			}
			buttons[selectedID].Select();
			currentID = selectedID;
		}
	}
	
	//returns true if the up key or the vertical axis is held up
	public static bool up(){
		if(Input.GetKey("up")){return true;}
		if(Input.GetAxis("Vertical") > 0.2f){return true;}
		return false;
	}
	
	//returns true if the down key or the vertical axis is held down
	public static bool down(){
		if(Input.GetKey("down")){return true;}		
		if(Input.GetAxis("Vertical") < -0.2f){return true;}
		return false;
	}
}

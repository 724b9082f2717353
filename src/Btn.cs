using UnityEngine;

//A button on a menu that goes to the string it is assigned,
//or actually does something based on certain special vars.
public class Btn : MonoBehaviour {
	public bool hardmode;

	public string goTo;

	public int index;
	/// <summary>
	/// Starts at -1, so after n indexed buttons run Start it holds n-1.
	/// </summary>
	public static int numItems = -1;
	public static int selection;
	static bool released = true;
	public static string back = "Menu";
	public string startText;
	
	
	void Start(){
		// Only indexed buttons are counted. A selection of -1 means no button is highlighted.
		if(goTo != "Back"){ //Back button doesn't have an index
			numItems++;
			selection = -1;
			startText = guiText.text;
		}
	}
	
	void OnMouseDown(){
		if(goTo == "Quit"){
			Application.Quit();
		}
		
		// Leaving the screen resets the selection and count for the next scene's buttons. An
		// option stays on screen, so it keeps its highlight.
		if(goTo != "option"){ //do not reset the selection if it's an option, that is bad
			selection = -1;
			numItems = -1;
		}
		
		if(goTo == "Game"){
			LevelGen.hardMode = hardmode;
		}
		
		if(goTo == "Back"){
			Application.LoadLevel(back);
		}else if(goTo == "option"){
			GetComponent<OptionToggle>().toggleOption();
		}else{
			Application.LoadLevel(goTo);
		}
	}
	
	void Update(){
		// The Back button only listens for the cancel keys and skips the selection handling below.
		if(goTo == "Back"){
			if(forwardBackKey(false)){
				OnMouseDown();
			}else{
				return;
			}
		}
		//handle controller navigation: the first button to see a press of up or down moves the
		//selection once for the whole screen, wrapping over 0..numItems
		if(MenuNav.down() || MenuNav.up()){
			if(released){selection = MenuNav.down() ? (selection >= numItems ? 0 : selection + 1) : (selection <= 0 ? numItems : selection - 1); released = false;}
		}else{
			released = true;
		}
		if(selection == index && forwardBackKey(true)){
			OnMouseDown();
		}
		// Checking the "> " prefix means the text is rewritten only when the highlight state
		// changes.
		if(selection == index && !guiText.text.StartsWith("> ")){
			guiText.text = "> " + startText + " <";
		}else if(selection != index && guiText.text.StartsWith("> ")){
			guiText.text = startText;
		}
		
	}
	
	//returns true if the back or forward buttons are pressed 
	public static bool forwardBackKey(bool accept){
		// With accept true this checks the confirm keys, otherwise the cancel keys. Each fires
		// only on the frame the key goes down.
		if(accept){
			if(Input.GetKeyDown(KeyCode.Space)){return true;}
			if(Input.GetKeyDown(KeyCode.KeypadEnter)){return true;}
			if(Input.GetKeyDown(KeyCode.Return)){return true;}
			if(Input.GetButtonDown("Submit")){return true;}
		}else{
			if(Input.GetKeyDown(KeyCode.Escape)){return true;}
			if(Input.GetKeyDown(KeyCode.Backspace)){return true;}
			if(Input.GetKeyDown(KeyCode.KeypadPeriod)){return true;}
			if(Input.GetButtonDown("Cancel")){return true;}
		}
		return false;
	}
	
	public static bool LRKey(bool right){
		if(right){
			// A touch on the right half counts as right and one on the left half as left. A touch
			// exactly at the centre counts as neither.
			if(Input.touchCount > 0){
				if(Input.GetTouch(0).position.x > Screen.width/2){return true;}
			}
			if(Input.GetKey("right")){return true;}
			if(Input.GetKey("d")){return true;}
			if(Input.GetAxisRaw("Horizontal") > 0.2f){return true;}
		}else{
			if(Input.touchCount > 0){
				if(Input.GetTouch(0).position.x < Screen.width/2){return true;}
			}
			if(Input.GetKey("left")){return true;}
			if(Input.GetKey("a")){return true;}
			if(Input.GetAxisRaw("Horizontal") < -0.2f){return true;}
		}
		return false;
	}
	//returns true if the right (or d) or left (or a) key is held down.
	public static bool LRKeyNoTouch(bool right){
		if(right){
			if(Input.GetKey("right")){return true;}
			if(Input.GetKey("d")){return true;}
			if(Input.GetAxisRaw("Horizontal") > 0.2f){return true;}
		}else{
			if(Input.GetKey("left")){return true;}
			if(Input.GetKey("a")){return true;}
			if(Input.GetAxisRaw("Horizontal") < -0.2f){return true;}
		}
		return false;
	}
}

using UnityEngine;
//fades the renderer's color from start to target, speeding up over time.
public class fadeIn : MonoBehaviour {
	public float speed;
	float accel;
	public Color start; public Color target;
	public bool destroyOnFinished;
	public bool done;
	
	// Use this for initialization
	void Start () {
		renderer.enabled = true;
		// Works on its own copy of the material, so the color change stays on this renderer.
		renderer.material = new Material(renderer.material); //create new instance
		renderer.material.color = start;
		accel = 1;
	}
	
	// Update is called once per frame
	void Update () {
		if(!done){
			// done is set from the previous frame's color, so the fade stops one frame after
			// reaching target.
			done = renderer.material.color == target;
		}else{
			return;
		}
		//handle fade
		renderer.material.color = Color.Lerp(renderer.material.color, target, 1 - 1/(1 + speed*Time.deltaTime));
		//speed up the fade
		accel += Time.deltaTime;
		// accel starts at 1 and grows each frame, so speed rises faster the longer the fade runs.
		speed += 5*accel*Time.deltaTime;
		
		if(destroyOnFinished && renderer.material.color == target){
			Destroy(gameObject);
		}
	}
}

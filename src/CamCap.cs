/*
 * Saves numbered PNG screenshots every `rate` frames, and can lock game time to 30 fps so captures
 * stay evenly spaced.
 */
using UnityEngine;

public class CamCap : MonoBehaviour
{
	public GameObject toDisable;
	//Enable for slomo video!
	public bool slowdown;
	public int rate;
	public int scale;
	public string location;
	
	void Start()
	{
		if(slowdown)
		{
			Time.captureFramerate = 30;
		}
	}
	
	void Update()
	{
		// `rate` must be nonzero, because modulo by zero throws.
		if(Time.frameCount % rate == 0)
		{
			// With `rate` 30, frame 60 saves `location` + "0059.png"; `scale` multiplies the
			// capture resolution.
			Application.CaptureScreenshot(location + (Time.frameCount - 1).ToString("0000") + ".png", scale);
		}
	}
}

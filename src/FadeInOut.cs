/*
 * Draws a full-screen texture whose alpha is driven by the shared Variables fade flags that
 * GameGUI sets: a fade-in goes from opaque to clear, and a fade-out goes from clear to opaque.
 */
using UnityEngine;

public class FadeInOut : MonoBehaviour
{	
	public Texture2D fadeTexture;
	public int fadeSpeed = 10;
	public int drawDepth = -1000;
	private float alpha;
	private int fadeDir = 1;

	private bool isFirstFadeInFrame = true;
	private bool isFirstFadeOutFrame = true;
	
	void OnGUI ()
	{
		if (Variables.fadeInStarted == true) {
			if (isFirstFadeInFrame) {
				SetUpFadeIn ();
			}
			
			Fade ();
		}
		
		if (Variables.fadeOutStarted == true) {
			if (isFirstFadeOutFrame) {
				SetUpFadeOut ();
			}
			
			Fade ();
		}
	}
	
	void SetUpFadeIn(){
		alpha = 1;
		fadeDir = -1;
		
		isFirstFadeInFrame = false;
	}

	void SetUpFadeOut(){
		alpha = 0;
		fadeDir = 1;
		
		isFirstFadeOutFrame = false;
	}
	
	
	/// <summary>
	/// Alpha moves by fadeSpeed per scaled second. At 10, under GameGUI's time scale of 0.25, a
	/// full fade takes 1/(10×0.25) = 0.4 real seconds; at time scale 0 the fade stops.
	/// </summary>
	void Fade(){
		alpha += fadeDir * fadeSpeed * Time.deltaTime;
		alpha = Mathf.Clamp01 (alpha);
		
		GUI.color = new Color (GUI.color.r, GUI.color.g, GUI.color.b, alpha);
		GUI.depth = drawDepth;
		
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), fadeTexture);
	}
}

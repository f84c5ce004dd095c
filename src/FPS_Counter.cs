/*
 * Shows the average frame rate in a GUIText, refreshed every updateInterval seconds. Without a
 * GUIText the component disables itself.
 */
using System;
using UnityEngine;

[Serializable]
public class FPS_Counter : MonoBehaviour
{
	public float updateInterval;

	private float accum;

	private int frames;

	private float timeleft;

	private GUIText gui;

	public FPS_Counter()
	{
		this.updateInterval = 0.5f;
	}

	public virtual void Start()
	{
		this.gui = (GUIText)this.GetComponent(typeof(GUIText));
		if (this.gui == null)
		{
			MonoBehaviour.print("FramesPerSecond needs a GUIText component!");
			this.enabled = false;
		}
		else
		{
			this.timeleft = this.updateInterval;
		}
	}

	public virtual void Update()
	{
		this.timeleft -= Time.deltaTime;
		// Averages the per-frame rates scaled by timeScale. For example, 30 frames of 1/60 s at
		// timeScale 1 give 1800 / 30 = 60.00.
		this.accum += Time.timeScale / Time.deltaTime;
		this.frames++;
		if (this.timeleft <= 0f)
		{
			this.gui.text = (this.accum / this.frames).ToString("f2");
			this.timeleft = this.updateInterval;
			this.accum = 0f;
			this.frames = 0;
		}
	}
}

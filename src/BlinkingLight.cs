/*
 * Toggles the Light on this object on and off forever, waiting a random interval between timerMin
 * and timerMax seconds before each toggle. It looks the Light up again on every cycle.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class BlinkingLight : MonoBehaviour
{
	public float timerMax;

	public float timerMin;

	public Color onColor;

	public Color offColor;

	public BlinkingLight()
	{
		this.timerMax = 0.2f;
		this.timerMin = 2f;
		this.onColor = new Color(0.2f, 0.3f, 0.4f, 0.5f);
		this.offColor = new Color(0.2f, 0.3f, 0.4f, 0.5f);
	}

	public virtual IEnumerator Start()
	{
		while (true)
		{
			yield return new WaitForSeconds(UnityEngine.Random.Range(this.timerMin, this.timerMax));
			Light light = (Light)this.GetComponent(typeof(Light));
			light.enabled = !light.enabled;
		}
	}
}

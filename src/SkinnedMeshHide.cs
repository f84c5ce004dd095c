/*
 * Hides _meshToHide whenever the component is enabled. The AnimationStarted coroutine shows it
 * after _showTime seconds and hides it again _hideTime seconds later, while AnimationEnded does
 * nothing.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class SkinnedMeshHide : MonoBehaviour
{
	public GameObject _meshToHide;

	public float _showTime;

	public float _hideTime;

	public virtual void OnEnable()
	{
		this._meshToHide.SetActive(false);
	}

	public virtual IEnumerator AnimationStarted()
	{
		yield return new WaitForSeconds(this._showTime);
		this._meshToHide.SetActive(true);
		yield return new WaitForSeconds(this._hideTime);
		this._meshToHide.SetActive(false);
		yield break;
	}

	public virtual void AnimationEnded()
	{
	}
}

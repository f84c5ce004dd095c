/*
 * Drop makes the collider solid and adds a Rigidbody if there is none, so the object falls under
 * physics.
 */
using System;
using UnityEngine;

[Serializable]
public class Gem : MonoBehaviour
{
	public virtual void Drop()
	{
		((Collider)this.GetComponent(typeof(Collider))).isTrigger = false;
		if (((Rigidbody)this.GetComponent(typeof(Rigidbody))) == null)
		{
			base.gameObject.AddComponent(typeof(Rigidbody));
		}
	}
}

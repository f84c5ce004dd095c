// Stand-in for the FPSControl asset (an outside asset, not served): the player's controller, the
// data that a weapon keeps, and the damage that is sent with ApplyDamage.
using UnityEngine;

namespace FPSControl
{
	public class FPSControlPlayer : MonoBehaviour { }

	public class DataController : MonoBehaviour
	{
		public bool initialized;
		public float max;
		public float current;
	}

	public class DamageSource
	{
		public enum DamageSourceObjectType { AI, NPCController }

		public enum DamageSourceType { Weapon, Bullet }

		public float damageAmount;
		public Vector3 fromPosition;
		public Vector3 appliedToPosition;
		public GameObject sourceObject;
		public DamageSourceObjectType sourceObjectType;
		public DamageSourceType sourceType;
	}
}

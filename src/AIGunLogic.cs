/*
 * Fires a raycast weapon for a non-player owner, keeping its ammunition in the shared
 * dataController, rate-limiting shots with NextShot and grouping them into bursts with BurstPause.
 * UseWeapon must run before the first FirePrimary, because it strips physics from the object and
 * fills dataController from _maxAmmo. Start calls it. Each shot casts from _1stShootFrom toward
 * _1stShootTo, spawns impact effects and sends ApplyDamage scaled by accuracy. It also lights a
 * muzzle flash that LateUpdate fades frame by frame.
 */
using System;
using System.Collections;
using FPSControl;
using UnityEngine;

[Serializable]
public class AIGunLogic : MonoBehaviour
{
	public string _weaponsName;

	public GameObject _weaponOwner;

	public Accuracy accuracy;

	public float _damage;

	public Collider[] _ignoreColliders;

	public LayerMask _layerMask;

	public GameObject _pickupVersion;

	public bool _usesAmmo;

	public bool _hideWeapon;

	public GameObject _weapon;

	public float _maxAmmo;

	public int _burstMax;

	public float _burstDelay;

	/// <summary>
	/// Shots fired in the current burst. It only counts when _usesAmmo is set, and BurstReset
	/// clears it.
	/// </summary>
	private int _burstCount;

	/// <summary>
	/// Zero while no burst pause is running; otherwise the Time.time at which the pause ends.
	/// </summary>
	private float _burstTimer;

	public AudioClip _emptyMagazineSnd;

	public float _reloadingTime;

	public AIShootDirection _shootDirection;

	private Vector3 _shootVector;

	public float _weaponMaxRange;

	public Texture2D _sightGFX;

	public float _force;

	public GameObject _bulletHole;

	public GameObject _impactSparks;

	public GameObject _targetAid;

	public AudioClip _fireAudio1;

	public AudioClip[] _fireAudioList;

	public AudioClip _reloadAudio;

	public AudioClip _equipAudio;

	public AudioSource _audioSrcFire1;

	public float _fireRate1;

	private float _nextFire1;

	public int _gunLayer;

	public Transform _1stShootFrom;

	public Transform _1stShootTo;

	public GameObject _muzzleBlast;

	public Light _muzzleBlastLight;

	public float _blastInsensity;

	public bool _empty;

	public DataController dataController;

	public Vector3 _handsNormalPos;

	public Vector3 _lookDownOffset;

	private RaycastHit _hit;

	private Rect _gunSightRect;

	private bool _weaponInUse;

	/// <summary>
	/// Lets UseWeapon fill dataController only on the first equip, so later equips keep the
	/// remaining ammunition.
	/// </summary>
	private bool _firstSetUp;

	public AIGunLogic()
	{
		this.accuracy = Accuracy.Medium;
		this._damage = 5f;
		this._usesAmmo = true;
		this._maxAmmo = 200f;
		this._shootDirection = AIShootDirection.Forward;
		this._weaponMaxRange = 100f;
		this._force = 10f;
		this._fireRate1 = 0.5f;
		this._gunLayer = -1;
		this._blastInsensity = 0.5f;
		this._firstSetUp = true;
	}

	public virtual void Awake()
	{
		this._shootVector = this.ReturnShootDirection();
	}

	public virtual void Start()
	{
		this.UseWeapon();
	}

	public virtual void LateUpdate()
	{
		if (this._muzzleBlastLight != null && this._muzzleBlastLight.intensity > 0f)
		{
			// Fades the flash by 0.05 per frame, so from the default 0.5 it goes out after about
			// 10 frames.
			this._muzzleBlastLight.intensity = this._muzzleBlastLight.intensity - 0.05f;
		}
		if (this._muzzleBlast != null)
		{
			// The blast object stays visible only while the light is lit. Without a light, the
			// next LateUpdate hides it again straight after a shot.
			this._muzzleBlast.SetActive(this._muzzleBlastLight != null && this._muzzleBlastLight.intensity > 0f);
		}
	}

	public virtual void UseWeapon()
	{
		this._weaponInUse = true;
		// Removing the Rigidbody and Collider keeps the equipped weapon from being moved by
		// physics or blocking rays.
		Rigidbody rigidbody = (Rigidbody)this.GetComponent(typeof(Rigidbody));
		if (rigidbody != null)
		{
			UnityEngine.Object.Destroy(rigidbody);
		}
		Collider collider = (Collider)this.GetComponent(typeof(Collider));
		if (collider != null)
		{
			UnityEngine.Object.Destroy(collider);
		}
		if (this._firstSetUp)
		{
			// Requires dataController to be assigned on first equip. The current count starts
			// full, e.g. 200 with the default _maxAmmo.
			this.dataController.initialized = true;
			this.dataController.max = this._maxAmmo;
			this.dataController.current = this.dataController.max;
			this._firstSetUp = false;
		}
		if (this._equipAudio != null)
		{
			this._audioSrcFire1.PlayOneShot(this._equipAudio);
		}
	}

	public virtual void DropWeapon()
	{
		this._weaponInUse = false;
		base.gameObject.SetActive(false);
	}

	public virtual IEnumerator SwitchWeapon(string clip)
	{
		this._weaponInUse = false;
		yield return new WaitForSeconds(0.5f);
		base.gameObject.SetActive(false);
		yield break;
	}

	public virtual void FirePrimary(string fire, string empty)
	{
		// NextShot advances the fire timer even when the magazine is empty or a burst pause ends
		// the call early.
		if (this.NextShot())
		{
			if (this._usesAmmo && this.dataController.current <= 0f && this._emptyMagazineSnd != null)
			{
				this._audioSrcFire1.clip = this._emptyMagazineSnd;
				this._audioSrcFire1.Play();
			}
			// Firing requires ammunition above zero even when _usesAmmo is false. In that case
			// current is never reduced, so a loaded weapon never runs dry.
			if (this.dataController.current > 0f)
			{
				if (this.BurstPause())
				{
					return;
				}
				if (this._1stShootFrom != null && this._1stShootTo != null)
				{
					// Because this vector is not normalised, the impact force also scales with the
					// distance between the two transforms. For example, transforms 2 units apart
					// with _force 10 give a push of magnitude 20.
					Vector3 direction = this._1stShootTo.position - this._1stShootFrom.position;
					if (Physics.Raycast(this._1stShootFrom.position, direction, out this._hit, this._weaponMaxRange, this._layerMask))
					{
						Vector3 point = this._hit.point;
						Quaternion rotation = Quaternion.FromToRotation(Vector3.up, this._hit.normal);
						if (this._hit.rigidbody != null)
						{
							this._hit.rigidbody.AddForceAtPosition(this._force * direction, point);
						}
						// Bullet holes go only on tagged surfaces whose tag lacks "Interact" and
						// is not Player, NoBulletHoles or Untagged. The hole is parented to the
						// hit object so it moves with it.
						if (this._hit.transform.tag.IndexOf("Interact") == -1 && this._hit.transform.tag != "Player" && this._hit.transform.tag != "NoBulletHoles" && this._hit.transform.tag != "Untagged" && this._bulletHole != null)
						{
							GameObject bulletHole = (GameObject)UnityEngine.Object.Instantiate(this._bulletHole, point, rotation);
							bulletHole.SendMessage("SurfaceType", this._hit);
							bulletHole.transform.parent = this._hit.transform;
						}
						if (this._impactSparks != null && this._hit.transform.tag != "Player")
						{
							UnityEngine.Object.Instantiate(this._impactSparks, point, rotation);
						}
						// With the default 5 damage, Poor deals 2.5, Medium about 3.33, and any
						// other accuracy the full 5.
						float damage = this._damage;
						if (this.accuracy == Accuracy.Poor)
						{
							damage /= 2f;
						}
						else if (this.accuracy == Accuracy.Medium)
						{
							damage /= 1.5f;
						}
						this._hit.collider.SendMessageUpwards("ApplyDamage", new DamageSource
						{
							damageAmount = damage,
							fromPosition = this._1stShootFrom.position,
							appliedToPosition = point,
							sourceObject = this._weaponOwner,
							sourceObjectType = DamageSource.DamageSourceObjectType.AI,
							sourceType = DamageSource.DamageSourceType.Weapon
						}, SendMessageOptions.DontRequireReceiver);
					}
				}
				if (this._fireAudioList.Length != 0)
				{
					int clipIndex = UnityEngine.Random.Range(0, this._fireAudioList.Length);
					this._audioSrcFire1.PlayOneShot(this._fireAudioList[clipIndex]);
				}
				if (this._usesAmmo)
				{
					if (this._muzzleBlast != null)
					{
						this._muzzleBlast.SetActive(true);
					}
					if (this._muzzleBlastLight != null)
					{
						this._muzzleBlastLight.intensity = this._blastInsensity;
					}
				}
				if (this._usesAmmo)
				{
					this.dataController.current = this.dataController.current - 1f;
					this._burstCount++;
				}
			}
		}
	}

	public virtual void FirePrimaryStop(string fire)
	{
		this.BurstReset("fire stop");
	}

	public virtual bool BurstPause()
	{
		bool result = false;
		// Example with _burstMax 3 and _burstDelay 1: after three counted shots, the next call
		// starts a one-second pause and returns true, as does every call during it. The first call
		// after the pause resets the burst and lets that shot fire. A zero _burstMax or
		// _burstDelay disables bursts.
		if (this._burstMax > 0 && this._burstDelay > 0f && this._burstCount == this._burstMax)
		{
			result = true;
			if (this._burstTimer <= 0f)
			{
				this._burstTimer = Time.time + this._burstDelay;
			}
			else if (Time.time > this._burstTimer)
			{
				this.BurstReset("timer expired");
				result = false;
			}
		}
		return result;
	}

	public virtual void BurstReset(string reason)
	{
		this._burstTimer = 0f;
		this._burstCount = 0;
	}

	public virtual bool NextShot()
	{
		bool result = false;
		// With _fireRate1 0.5, a shot accepted at time 10 blocks further shots until after 10.5.
		// Rejected calls leave the timer unchanged.
		if (Time.time > this._nextFire1)
		{
			result = true;
			this._nextFire1 = Time.time + this._fireRate1;
		}
		return result;
	}

	public virtual void SetBulletShootFrom(Transform sft)
	{
		this._1stShootFrom = sft;
	}

	public virtual void SetIgnoreColliders(Collider[] cols)
	{
		this._ignoreColliders = cols;
	}

	public virtual void ReloadWeaponStart()
	{
		if (this._reloadAudio != null)
		{
			this._audioSrcFire1.PlayOneShot(this._reloadAudio);
		}
	}

	public virtual void ReloadWeapon()
	{
		// Refills to _maxAmmo whatever remains and starts a fresh burst.
		this.dataController.max = this._maxAmmo;
		this.dataController.current = this.dataController.max;
		this._empty = false;
		this.BurstReset("weapon reloaded");
	}

	public virtual Vector3 ReturnShootDirection()
	{
		// Right, Left and Backward map to their unit vectors; Forward and any other value give
		// Vector3.forward.
		Vector3 result = Vector3.forward;
		if (this._shootDirection != AIShootDirection.Right)
		{
			if (this._shootDirection != AIShootDirection.Left)
			{
				if (this._shootDirection != AIShootDirection.Forward)
				{
					if (this._shootDirection == AIShootDirection.Backward)
					{
						result = Vector3.back;
					}
				}
				else
				{
					result = Vector3.forward;
				}
			}
			else
			{
				result = Vector3.left;
			}
		}
		else
		{
			result = Vector3.right;
		}
		return result;
	}
}

using UnityEngine;
using RAIN.Core;
using FPSControl;

public class ReceivingDamage : MonoBehaviour {

	public AIRig _ai;
	public Animator _anim;
	public float _speed;
	public Vector3 _scapeVector;
	
	public bool _isDead;
	
	public BoxCollider _myDeadCollider;
	public CapsuleCollider _myAliveCollider;
	public DataController _dataController;
	public GameObject _myBlood;
	
	// Use this for initialization
	void Start () {
		//Getting my animator
		_anim = gameObject.GetComponent<Animator>();
		
		//Start values
		_speed = Random.Range(0.03f, 0.1f);
		
		//Received damage
		_isDead = false;
		
		//Getting info
		_dataController = gameObject.GetComponent<DataController>();
		
		//Getting colliders
		_myAliveCollider = GetComponent<CapsuleCollider> ();
		_myDeadCollider = gameObject.GetComponent<BoxCollider> ();
		
		//Getting my ai
		_ai = gameObject.GetComponentInChildren<AIRig>();
		
		//Updates rain values
		updateAI ();
	}
	
	public void updateAI () {
		//Increase the package values into the AI
		_ai.AI.WorkingMemory.SetItem <bool> ("dead", _isDead);
		_ai.AI.WorkingMemory.SetItem <float> ("speed", _speed);
	}
	
	// Update is called once per frame
	void Update () {
		// handle our raycast
		if(Input.GetMouseButtonDown(0) && !_isDead)
		{
			// build a ray based on the position of the mouse
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			
			// create a raycast hit
			RaycastHit hit = new RaycastHit();
			
			// if we hit something
			if(Physics.Raycast(ray, out hit))
			{
				// make sure it has a rigidbody and is this character
				if(hit.rigidbody != null && hit.transform.name == _dataController.name)
				{
					// create a bullet damage source at the hit point
					DamageSource bulletDamageSource = new DamageSource();
					bulletDamageSource.sourceType = DamageSource.DamageSourceType.Bullet;
					bulletDamageSource.appliedToPosition = hit.point;
					
					// send the message
					gameObject.SendMessage("ApplyDamage", bulletDamageSource);
				}
			}
		}
	}

	public void ApplyDamage(DamageSource damageSource)
	{
		if(damageSource.sourceType == DamageSource.DamageSourceType.Bullet && damageSource.sourceObjectType != DamageSource.DamageSourceObjectType.NPCController && !_isDead)
		{
			Death ();
			GameObject blood = (GameObject)Instantiate(_myBlood, damageSource.appliedToPosition, Quaternion.identity);
			Destroy (blood, 1.5f);
		}
	}
	
	public void Death(){
		//Death Status to the packages
		_isDead = true;
		_speed = 0;
		
		//Increment the DeadNPCs variable
		Variables.deadNPCs += 1;
		
		//Variables control
		Variables.canEnterAlep = false;
		
		//Clonning client
		CharacterClonner.createRandomRunningChar();
		
		//Ragdoll init
		_myDeadCollider.GetComponent<BoxCollider> ().isTrigger = false;
		_myAliveCollider.GetComponent<CapsuleCollider> ().isTrigger = true;
		
		//Destroying unnecesaries components
		Destroy (_anim, 10);
		Destroy (_ai, 1.5f);
		Destroy (_dataController, 10);
		
		//Update the package values
		updateAI ();
	}
}

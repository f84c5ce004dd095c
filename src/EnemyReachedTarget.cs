using UnityEngine;

public class EnemyReachedTarget : MonoBehaviour
{	
	public int enemyLayer;
	public int playerLayer;
	
	void Start()
	{
		enemyLayer = LayerMask.NameToLayer("Enemy");
		playerLayer = LayerMask.NameToLayer("Player");
	}
	
	
	void OnTriggerEnter(Collider target)
	{	
		//Stores the recieved trigger
		GameObject go = target.gameObject;
		
		//If the trigger is an Enemy
		if(go.layer == enemyLayer)
		{
			Variables.npcCounter += 1;
			CharacterClonner.createRandomRunningChar();
			
			// Destroy the trigger
			Destroy(go);
		}
		
		//If the trigger is the player
		if (go.layer == playerLayer)
		{
			if (Variables.canEnterAlep == true)
				Variables.endOption = 2;
		}
	}
}

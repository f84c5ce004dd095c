using UnityEngine;

public class Variables : MonoBehaviour
{
	//Variables.npcCounter
	public static int npcCounter;
	
	//Variables.deadNPCs
	public static int deadNPCs;
	
	//Controls the number of clones
	public static int counter;
	
	public static int endOption;
	
	//Controls if the player can still enter within the ALEP
	public static bool canEnterAlep = true;
	
	//Total time left for the reforms' approval
	public static float timer = 37;
	
	public static bool fadeOutStarted = false;
	public static bool fadeInStarted = true;
	
	void Start ()
	{
		npcCounter = 0;
		deadNPCs = 0;
		counter = 0;
		endOption = 0;
		
		canEnterAlep = true;
		
		timer = 38;
		
		
		fadeOutStarted = false;
		fadeInStarted = true;
	}
	
	
	void Update () {
		// Closes the game
		if(Input.GetKeyDown("escape"))
			Application.Quit();
	}
}

/*
 * Fills the scene with randomly chosen, randomly placed character clones, and offers static
 * methods that spawn one more clone on demand. Start loads sixteen prefabs from Resources into
 * static fields, eight running (_C) and eight stopped (_P), then spawns the running and the
 * stopped crowds. Each spawn gets a free spot from generateRandomPosition, which checks candidates
 * with verifyIfPositionIsTaken. It names the clone with the shared Variables.counter and then
 * increments that counter. EnemyReachedTarget and ReceivingDamage call createRandomRunningChar, so
 * the prefab fields must already have been loaded by Start.
 */
using UnityEngine;

public class CharacterClonner : MonoBehaviour
{
	/// <summary>
	/// Running prefabs are static so the static spawn methods can reach them; they are assigned
	/// only in Start.
	/// </summary>
	public static GameObject _woman1R;
	public static GameObject _woman2R;
	public static GameObject _woman3R;
	public static GameObject _woman4R;
	public static GameObject _man1R;
	public static GameObject _man2R;
	public static GameObject _man3R;
	public static GameObject _man4R;
	
	//Stopped random people prefabs
	public static GameObject _woman1S;
	public static GameObject _woman2S;
	public static GameObject _woman3S;
	public static GameObject _woman4S;
	public static GameObject _man1S;
	public static GameObject _man2S;
	public static GameObject _man3S;
	public static GameObject _man4S;
	
	/// <summary>
	/// Start sets this to 40, so any value set in the Inspector is overwritten.
	/// </summary>
	public int nRunningClones;
	/// <summary>
	/// Also forced to 40, which gives 80 spawns in all.
	/// </summary>
	public int nStoppedClones;
	
	void Start()
	{
		Debug.Log("loading character clonner script");
		
		nRunningClones = 40; 
		nStoppedClones = 40; 
		
		//Loading running prefabs
		_woman1R = Resources.Load("Mulher1_C") as GameObject;
		_woman2R = Resources.Load("Mulher2_C") as GameObject;
		_woman3R = Resources.Load("Mulher3_C") as GameObject;
		_woman4R = Resources.Load("Mulher4_C") as GameObject;
		_man1R = Resources.Load("Homem1_C") as GameObject;
		_man2R = Resources.Load("Homem2_C") as GameObject;
		_man3R = Resources.Load("Homem3_C") as GameObject;
		_man4R = Resources.Load("Homem4_C") as GameObject;
		
		//Loading stopped prefabs
		_woman1S = Resources.Load("Mulher1_P") as GameObject;
		_woman2S = Resources.Load("Mulher2_P") as GameObject;
		_woman3S = Resources.Load("Mulher3_P") as GameObject;
		_woman4S = Resources.Load("Mulher4_P") as GameObject;
		_man1S = Resources.Load("Homem1_P") as GameObject;
		_man2S = Resources.Load("Homem2_P") as GameObject;
		_man3S = Resources.Load("Homem3_P") as GameObject;
		_man4S = Resources.Load("Homem4_P") as GameObject;
		
		// Must run after both prefab groups are loaded, because every spawn instantiates one of
		// them.
		populatingWorld();
	}
	
	
	
	/// <summary>
	/// A position counts as taken when any collider overlaps a sphere of radius 0.2 around it, so
	/// clones are not placed inside existing objects or inside each other.
	/// </summary>
	public static bool verifyIfPositionIsTaken(Vector3 center)
	{
		Collider[] colliders = Physics.OverlapSphere(center, 0.2f);
		if (colliders.Length == 0)
			return false;
		return true;
	}
	
	/// <summary>
	/// Random.Range with integer arguments excludes the upper bound, so each candidate has x as a
	/// whole number from 200 to 219, z from 220 to 299, and y fixed at 0.5; candidates are drawn
	/// until one is free.
	/// </summary>
	public static Vector3 generateRandomPosition()
	{
		//Variables
		Vector3 ret = new Vector3 ();
		
		//Searching adequate position for the generated object
		do
			ret = new Vector3(Random.Range(200,220), 0.5f, Random.Range(220,300));
		while (verifyIfPositionIsTaken (ret) == true);
		
		return ret;
	}

	public static void createRandomRunningChar()
	{		
		//Variables
		int random = 0;
		Vector3 randonPosition = generateRandomPosition();
		// Random.Range(1, 9) yields 1 to 8: values 1 to 4 pick the _woman prefabs and values 5 to
		// 8 pick the _man prefabs.
		GameObject tempClone = null;

		//Generating a number between 1 and 8
		random = Random.Range(1,9);

		//According to number, generates a random character
		if (random == 1){
			tempClone = Instantiate(_woman1R, randonPosition, Quaternion.identity) as GameObject;
			// The suffix is the current counter; with Variables.counter at 12 the clone is named
			// after its prefab followed by " (clone) 12". ReceivingDamage compares a raycast hit's
			// name with this name, so distinct suffixes let a character react only to hits on
			// itself.
			tempClone.name = _woman1R.name + " (clone) " + Variables.counter;
		}
		if (random == 2){
			tempClone = Instantiate(_woman2R, randonPosition, Quaternion.identity) as GameObject;
			tempClone.name = _woman2R.name + " (clone) " + Variables.counter;			
		}
		if (random == 3){
			tempClone = Instantiate(_woman3R, randonPosition, Quaternion.identity) as GameObject;
			tempClone.name = _woman3R.name + " (clone) " + Variables.counter;			
		}
		if (random == 4){
			tempClone = Instantiate(_woman4R, randonPosition, Quaternion.identity) as GameObject;
			tempClone.name = _woman4R.name + " (clone) " + Variables.counter;			
		}
		if (random == 5){
			tempClone = Instantiate(_man1R, randonPosition, Quaternion.identity) as GameObject;
			tempClone.name = _man1R.name + " (clone) " + Variables.counter;			
		}
		if (random == 6){
			tempClone = Instantiate(_man2R, randonPosition, Quaternion.identity) as GameObject;
			tempClone.name = _man2R.name + " (clone) " + Variables.counter;			
		}
		if (random == 7){
			tempClone = Instantiate(_man3R, randonPosition, Quaternion.identity) as GameObject;
			tempClone.name = _man3R.name + " (clone) " + Variables.counter;			
		}
		if (random == 8){
			tempClone = Instantiate(_man4R, randonPosition, Quaternion.identity) as GameObject;
			tempClone.name = _man4R.name + " (clone) " + Variables.counter;			
		}
		
		//Increase the counter that controls how many clones have been created
		Variables.counter++;
		
		// Running and stopped spawns share this counter, so all clones draw their suffixes from
		// one sequence.
		Debug.Log("temos" + Variables.counter + " professores");
	}
	
	/// <summary>
	/// Mirrors createRandomRunningChar, but instantiates the stopped (_P) prefabs with the same
	/// position search, number mapping and shared counter.
	/// </summary>
	public static void createRandomStoppedChar()
	{		
		//Variables
		int random = 0;
		Vector3 randonPosition = generateRandomPosition();
		GameObject tempClone = null;
		
		//Generating a number between 1 and 8
		random = Random.Range(1,9);
		
		//According to number, generates a random character
		if (random == 1){
			tempClone = Instantiate(_woman1S, randonPosition, Quaternion.identity) as GameObject;
			tempClone.name = _woman1S.name + " (clone) " + Variables.counter;
		}
		if (random == 2){
			tempClone = Instantiate(_woman2S, randonPosition, Quaternion.identity) as GameObject;
			tempClone.name = _woman2S.name + " (clone) " + Variables.counter;			
		}
		if (random == 3){
			tempClone = Instantiate(_woman3S, randonPosition, Quaternion.identity) as GameObject;
			tempClone.name = _woman3S.name + " (clone) " + Variables.counter;			
		}
		if (random == 4){
			tempClone = Instantiate(_woman4S, randonPosition, Quaternion.identity) as GameObject;
			tempClone.name = _woman4S.name + " (clone) " + Variables.counter;			
		}
		if (random == 5){
			tempClone = Instantiate(_man1S, randonPosition, Quaternion.identity) as GameObject;
			tempClone.name = _man1S.name + " (clone) " + Variables.counter;			
		}
		if (random == 6){
			tempClone = Instantiate(_man2S, randonPosition, Quaternion.identity) as GameObject;
			tempClone.name = _man2S.name + " (clone) " + Variables.counter;			
		}
		if (random == 7){
			tempClone = Instantiate(_man3S, randonPosition, Quaternion.identity) as GameObject;
			tempClone.name = _man3S.name + " (clone) " + Variables.counter;			
		}
		if (random == 8){
			tempClone = Instantiate(_man4S, randonPosition, Quaternion.identity) as GameObject;
			tempClone.name = _man4S.name + " (clone) " + Variables.counter;			
		}
		
		//Increase the counter that controls how many clones have been created
		Variables.counter++;
		
		Debug.Log("temos" + Variables.counter + " professores");
	}
	
	/// <summary>
	/// All running clones are spawned before the stopped ones.
	/// </summary>
	void populatingWorld()
	{
		int counter = 0;
		for (counter=0; counter<nRunningClones; counter++)
			createRandomRunningChar();
		
		counter=0;
		for (counter=0; counter<nStoppedClones; counter++)
			createRandomStoppedChar();
	}
}

/*
 * Runs the in-game counters and the level's flow. Start slows time to a quarter, begins the
 * fade-in and schedules a question. Update refreshes the Portuguese or English texts and counts
 * down the shared timer. Each ending goes through NextScene, which starts the fade-out and, one
 * scaled second later, saves the counts to PlayerPrefs and loads the results scene for the chosen
 * language.
 */
using UnityEngine;
using UnityEngine.UI;
using FPSControl;

public class GameGUI : MonoBehaviour
{	
	//UI Objects
	public Text professores_feridos;
	public Text professores_salvos;
	public Text tempo_restante;
	
	//The background image
	public GameObject pergunta;
	
	//Continue temp controls
	public float tempDeltaTime;
	
	//Player object to control movements
	public FPSControlPlayer playerMovements;
	
	//Language
	public int language;
	
	void Start()
	{
		print("starting game gui control");
		
		language = PlayerPrefs.GetInt("language");
		
		LoadPlayerMovementsAndMusic();
		
		SlowMo();
			
		LoadFadeIn ();
		
		// Invoke runs on scaled time, so at a time scale of 0.25 this fires after 40 real seconds;
		// the question appears only if nobody has been hurt.
		Invoke("MakeQuestion", 10);
	}


	void Update()
	{
		UpdatesTimer ();
		
		//Updates the UI Objects
		if (language == 0)
		{
			professores_feridos.text = Variables.deadNPCs + " professores feridos";
			professores_salvos.text = Variables.npcCounter + " professores entraram na Alep";
			tempo_restante.text = Variables.timer.ToString("F2") + "s restantes para a aprovação das reformas";
		}
		else
		{
			professores_feridos.text = Variables.deadNPCs + " teachers hurt";
			professores_salvos.text = Variables.npcCounter + " teachers accessed the Alep";
			tempo_restante.text = Variables.timer.ToString("F2") + "s left for the reforms' approval";
		}
		
		
		// Closes the game
		if(Input.GetKey("escape"))
			Application.Quit();
		
		// EnemyReachedTarget sets endOption to 2 when the player enters its trigger while
		// canEnterAlep is still true; the fadeOutStarted check keeps NextScene from being called
		// again every frame.
		if(Variables.endOption == 2 && Variables.fadeOutStarted == false) 
		{
			NextScene();
		}
	}
		
	
	
	void LoadPlayerMovementsAndMusic ()
	{
		//Load the player
		GameObject playerReference = GameObject.Find("Player");
		playerMovements = (FPSControlPlayer)playerReference.GetComponent(typeof(FPSControlPlayer));
	}
	
	
	
	void SlowMo()
	{
		Time.timeScale = 0.25f;
		// The physics step is scaled together with timeScale: 0.02 × 0.25 = 0.005.
		Time.fixedDeltaTime = 0.02f * Time.timeScale;
		
		UnlockCamera();
	}
	
	void Freeze()
	{
		Time.timeScale = 0;
		Time.fixedDeltaTime = 0.02f * Time.timeScale;
		
		LockCamera();
	}
	
	void LockCamera()
	{
		playerMovements.enabled = false;
	}
	
	void UnlockCamera()
	{
		playerMovements.enabled = true;
	}

	void UnlockMouse()
	{
		Cursor.visible = true;
		Screen.lockCursor = false;
	}
	
	void LockMouse()
	{
		Cursor.visible = false;
		Screen.lockCursor = true;
	}
	
	
	void MakeQuestion()
	{
		if(Variables.deadNPCs == 0)
		{
		
			Freeze();
			UnlockMouse();
			
			pergunta.SetActive(true);
		}
	}
	
	public void IGiveUp()
	{
		Variables.endOption = 1;
		
		pergunta.SetActive(false);
		// Time has to be restored before NextScene, because the fade and the one-second Invoke
		// make no progress while timeScale is 0 after Freeze.
		SlowMo();
		
		NextScene();
	}
	
	public void ReturnToGame()
	{
		pergunta.SetActive(false);
		
		SlowMo();
		LockMouse();
	}
	
	public void NextScene()
	{
		LoadFadeOut();
		Invoke("ChangeScene", 1);
		Debug.Log("loading fade out and changing scene...");
	}
	
	void ChangeScene()
	{
		PlayerPrefs.SetInt("dead npcs", Variables.deadNPCs);
		PlayerPrefs.SetInt("saved npcs", Variables.npcCounter);
		PlayerPrefs.SetInt ("end option", Variables.endOption);
		
		if (language == 0)
			Application.LoadLevel(4);
		else
			Application.LoadLevel(10);
	}
	
//FadeIn Functions
	
	void LoadFadeIn () {
		Variables.fadeInStarted = true;
		Debug.Log("fade in comecou!");
	}
	
	void LoadFadeOut () {
		Variables.fadeInStarted = false;
		Variables.fadeOutStarted = true;
		Debug.Log("fade out comecou!");
	}
	
//OUTRAS FUNCOES

	bool HaveNotKilledAnyone()
	{
		return (Variables.deadNPCs == 0);
	}
	
	void UpdatesTimer()
	{
		//Keeps the last non-zero delta time so the timer also runs while frozen
		if (Time.deltaTime != 0)
			tempDeltaTime = Time.deltaTime;
		
		// Because deltaTime is scaled, the timer drains four times slower in real time during slow
		// motion.
		Variables.timer -= tempDeltaTime;
		
		if (Variables.timer < 1 && Variables.fadeOutStarted == false)
		{
			// endOption becomes 1 only when nobody was hurt; otherwise it keeps its earlier value.
			if (HaveNotKilledAnyone())
				Variables.endOption = 1;
			
			NextScene();
		}
	}
}

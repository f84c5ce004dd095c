/*
 * Drives a built example scene through text commands given to Do and checks the round's outcome
 * through shared state: Time.timeScale, PlayerPrefs, static Variables fields, the loaded level and
 * UI text. Each test calls Example.Build after the Fixture constructor has reset the engine, so
 * scene objects, time and saved prefs start fresh. Some tests set Variables fields directly to
 * shorten a round. Commands run in order, so a wait advances simulated time before the next
 * assertion reads it.
 */
using System.Linq;
using FPSControl;
using RAIN.Core;
using UnityEngine;
using Xunit;

public class GameTests : Fixture
{
	/// <summary>
	/// Matches crowd copies by the text "_&lt;kind&gt; (clone) " inside their names, so kind "C"
	/// and kind "P" each select one group of clones.
	/// </summary>
	static GameObject[] Clones(string kind) => Engine.objects.Where(go => go.name.Contains("_" + kind + " (clone) ")).ToArray();

	[Fact]
	public void RoundSlowsDownAsksTheQuestionAndGoesToTheNextScene()
	{
		Example.Build();
		// After 0.1 s the round runs at quarter speed with the player enabled, and the timer text
		// begins with 37.9.
		Do("wait 0.1");
		Assert.Equal(0.25f, Time.timeScale);
		Assert.True(GameObject.Find("Player").GetComponent<FPSControlPlayer>().enabled);
		Assert.Equal("0 professores feridos", Text("professores_feridos"));
		Assert.Equal("0 professores entraram na Alep", Text("professores_salvos"));
		Assert.StartsWith("37.9", Text("tempo_restante"));
		// When the timer runs out with nobody hurt, the game pauses, disables the player, shows
		// the question and frees the cursor, while the last GUI draw is still fully transparent.
		Do("wait 41");
		Assert.Equal(0f, Time.timeScale);
		Assert.False(GameObject.Find("Player").GetComponent<FPSControlPlayer>().enabled);
		Assert.NotNull(GameObject.Find("pergunta"));
		Assert.True(Cursor.visible);
		Assert.Equal(0f, GUI.drawn.Last().color.a);
		// Giving up restores quarter speed and fades the last GUI draw to full alpha within 3.9 s,
		// but level 4 loads only 0.2 s later.
		Do("send Game IGiveUp", "wait 3.9");
		Assert.Null(GameObject.Find("pergunta"));
		Assert.Equal(0.25f, Time.timeScale);
		Assert.Equal(1f, GUI.drawn.Last().color.a);
		Assert.Equal(0, Application.loadedLevel);
		Do("wait 0.2");
		Assert.Equal(4, Application.loadedLevel);
		Assert.Equal(1, PlayerPrefs.GetInt("end option"));
		Assert.Equal(0, PlayerPrefs.GetInt("dead npcs"));
	}

	[Theory]
	[InlineData(0, "0 professores feridos", 4)]
	[InlineData(1, "0 teachers hurt", 10)]
	public void TimerEndWithNobodyHurtGivesUpInTheLanguage(int language, string hurt, int level)
	{
		// The language pref set before Build picks both the text and the end level: 0 gives level
		// 4, 1 gives level 10.
		PlayerPrefs.SetInt("language", language);
		Example.Build();
		Do("wait 0.1");
		Assert.Equal(hurt, Text("professores_feridos"));
		// Setting the timer to 1.1 skips most of the round, so a 5 s wait is enough to end it.
		Variables.timer = 1.1f;
		Do("wait 5");
		Assert.Equal(level, Application.loadedLevel);
		Assert.Equal(1, PlayerPrefs.GetInt("end option"));
	}

	[Fact]
	public void WithSomeoneHurtNoQuestionIsAskedAndTheTimerEndsWithoutGivingUp()
	{
		Example.Build();
		// The click at 512 384 hits a teacher, as ShotTeacherDiesAndIsReplaced shows, so no
		// question appears at 41 s and the round ends with end option 0 and one dead NPC saved.
		Do("click 512 384", "wait 41");
		Assert.Null(GameObject.Find("pergunta"));
		Assert.Equal(0.25f, Time.timeScale);
		Variables.timer = 1.1f;
		Do("wait 5");
		Assert.Equal(4, Application.loadedLevel);
		Assert.Equal(0, PlayerPrefs.GetInt("end option"));
		Assert.Equal(1, PlayerPrefs.GetInt("dead npcs"));
	}

	[Fact]
	public void ReturnToGameResumesInSlowMotion()
	{
		Example.Build();
		// ReturnToGame hides and locks the cursor, and the round does not end again within the
		// next 5 s.
		Do("wait 41", "send Game ReturnToGame");
		Assert.Null(GameObject.Find("pergunta"));
		Assert.Equal(0.25f, Time.timeScale);
		Assert.False(Cursor.visible);
		Assert.True(Screen.lockCursor);
		Do("wait 5");
		Assert.Equal(0, Application.loadedLevel);
		Assert.Equal(0, Variables.endOption);
	}

	[Fact]
	public void EscapeQuits()
	{
		Example.Build();
		Do("key escape");
		Assert.False(Application.isPlaying);
	}

	[Fact]
	public void CrowdIsFortyRunningAndFortyStandingClonesInTheSquare()
	{
		Example.Build();
		Do("wait 0.1");
		// Forty of each kind give a counter of 80, and a clone numbered 79 exists, so numbering
		// runs across both kinds.
		Assert.Equal(40, Clones("C").Length);
		Assert.Equal(40, Clones("P").Length);
		Assert.Equal(80, Variables.counter);
		Assert.Contains(Engine.objects, go => go.name.EndsWith(" (clone) 79"));
		// Every clone stands at y 0.5 on whole-unit x from 200 to 219 and z from 220 to 299.
		Assert.All(Clones("C").Concat(Clones("P")).Select(go => go.transform.position), p =>
			Assert.True(p.x >= 200 && p.x <= 219 && p.y == 0.5f && p.z >= 220 && p.z <= 299 && p.x % 1 == 0 && p.z % 1 == 0));
	}

	[Fact]
	public void TeacherReachingTheAlepIsSavedAndReplaced()
	{
		Example.Build();
		// Moving the teacher into the Alep saves it on the next frame; it is removed and replaced,
		// giving 41 running clones.
		Do("wait 0.1", "move Mulher1_C 209.5 0.5 320", "wait 0.1");
		Assert.Equal(1, Variables.npcCounter);
		Assert.Null(GameObject.Find("Mulher1_C"));
		Assert.Equal(41, Clones("C").Length);
		Assert.Equal("1 professores entraram na Alep", Text("professores_salvos"));
	}

	[Theory]
	[InlineData("Player", true, 2)]
	[InlineData("Player", false, 0)]
	[InlineData("Gem", true, 0)]
	public void AlepLetsThePlayerInOnlyWhileAllowed(string name, bool canEnterAlep, int endOption)
	{
		Example.Build();
		Do("wait 0.1");
		// Only the Player, and only while canEnterAlep is true, gets end option 2; nothing that
		// enters is counted as a saved teacher.
		Variables.canEnterAlep = canEnterAlep;
		Do("move " + name + " 209.5 0.5 320", "wait 0.1");
		Assert.Equal(endOption, Variables.endOption);
		Assert.Equal(0, Variables.npcCounter);
		Assert.NotNull(GameObject.Find(name));
	}

	[Fact]
	public void NextRoundStartsWithTheAlepOpenAndNoEnding()
	{
		Example.Build();
		Do("wait 0.1", "click 512 384", "send Game IGiveUp");
		// After Engine.Reset and a new Build, endOption reads 0 again and the Alep lets the player
		// in.
		Engine.Reset();
		Example.Build();
		Do("wait 0.1");
		Assert.Equal(0, Variables.endOption);
		Do("move Player 209.5 0.5 320", "wait 0.1");
		Assert.Equal(2, Variables.endOption);
	}

	[Fact]
	public void ShotTeacherDiesAndIsReplaced()
	{
		Example.Build();
		Do("wait 0.1");
		var teacher = GameObject.Find("Mulher1_C");
		var memory = teacher.GetComponentInChildren<AIRig>().AI.WorkingMemory;
		Assert.False(memory.GetItem<bool>("dead"));
		Assert.InRange(memory.GetItem<float>("speed"), 0.03f, 0.1f);
		// One shot kills the teacher, closes the Alep, adds a replacement, swaps which collider is
		// a trigger, spawns blood and sets dead with speed 0 in memory.
		Do("click 512 384");
		Assert.Equal(1, Variables.deadNPCs);
		Assert.False(Variables.canEnterAlep);
		Assert.Equal(41, Clones("C").Length);
		Assert.False(teacher.GetComponent<BoxCollider>().isTrigger);
		Assert.True(teacher.GetComponent<CapsuleCollider>().isTrigger);
		Assert.True(GameObject.Find("Blood(Clone)").transform.position == new Vector3(209.5f, 1.5f, 169.5f));
		Assert.True(memory.GetItem<bool>("dead"));
		Assert.Equal(0f, memory.GetItem<float>("speed"));
		// Blood and the AI rig are gone after 6.1 s; the Animator and DataController go 34 s
		// later.
		Do("wait 6.1");
		Assert.Null(GameObject.Find("Blood(Clone)"));
		Assert.Null(teacher.GetComponentInChildren<AIRig>());
		Assert.NotNull(teacher.GetComponent<Animator>());
		Do("wait 34");
		Assert.Null(teacher.GetComponent<Animator>());
		Assert.Null(teacher.GetComponent<DataController>());
		// Console output is captured while the stripped body is clicked again and must not mention
		// destroyed.
		var console = System.Console.Out;
		var output = new System.IO.StringWriter();
		System.Console.SetOut(output);
		Do("click 512 384");
		System.Console.SetOut(console);
		Assert.DoesNotContain("destroyed", output.ToString());
	}

	[Theory]
	[InlineData(DamageSource.DamageSourceType.Bullet, DamageSource.DamageSourceObjectType.NPCController)]
	[InlineData(DamageSource.DamageSourceType.Weapon, DamageSource.DamageSourceObjectType.AI)]
	public void OnlyBulletsThatNoNpcFiredHurt(DamageSource.DamageSourceType type, DamageSource.DamageSourceObjectType from)
	{
		Example.Build();
		Do("wait 0.1");
		// Neither NPC-fired bullets nor weapon damage from an AI kills anyone.
		GameObject.Find("Mulher1_C").SendMessage("ApplyDamage", new DamageSource { sourceType = type, sourceObjectType = from });
		Assert.Equal(0, Variables.deadNPCs);
		Assert.True(Variables.canEnterAlep);
	}

	[Fact]
	public void MissedClickAndSecondHitDoNothing()
	{
		Example.Build();
		// A corner click misses, and a second centre click on the same teacher adds neither a
		// death nor a clone.
		Do("wait 0.1", "click 0 0");
		Assert.Equal(0, Variables.deadNPCs);
		Do("click 512 384", "click 512 384");
		Assert.Equal(1, Variables.deadNPCs);
		Assert.Equal(41, Clones("C").Length);
	}
}

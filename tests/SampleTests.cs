/*
 * Tests sample components one at a time, building most game objects by hand and advancing
 * Engine.Frame in 1/60 s steps. Gun wires an AIGunLogic to a target whose Probe sums the damage it
 * receives, and Damage reads that sum back. Fire sends FirePrimary and then runs one frame, so
 * repeated calls also advance the fire-rate and burst timers. Other tests cover the blinking
 * light, FPS counter, gem, persistent data, mesh hider and the ProGrids grid, whose gizmo lines
 * are recorded in Gizmos.drawn.
 */
using System;
using System.IO;
using System.Linq;
using FPSControl;
using UnityEngine;
using Xunit;

public class SampleTests : Fixture
{
	/// <summary>
	/// Sixty calls advance one second of game time.
	/// </summary>
	static void Frames(int count)
	{
		for (int i = 0; i < count; i++)
			Engine.Frame(1 / 60f);
	}

	/// <summary>An equipped gun at the origin aimed at a tagged target 10 units ahead.</summary>
	static AIGunLogic Gun(string targetTag = "Wall")
	{
		// The collider lets the target be hit, the rigidbody shows the hit impulse as velocity,
		// and the Probe keeps the damage.
		var target = new GameObject("Target") { tag = targetTag };
		target.transform.position = new Vector3(0, 0, 10);
		target.AddComponent<BoxCollider>();
		target.AddComponent<Rigidbody>();
		target.AddComponent<Probe>();
		var go = new GameObject("Gun");
		// Fields are set while the object is inactive, so whatever runs on activation sees them
		// all; one frame then lets the gun initialise.
		go.SetActive(false);
		var gun = go.AddComponent<AIGunLogic>();
		gun.dataController = go.AddComponent<DataController>();
		gun._audioSrcFire1 = go.AddComponent<AudioSource>();
		gun._muzzleBlast = new GameObject("Muzzle");
		gun._muzzleBlastLight = gun._muzzleBlast.AddComponent<Light>();
		// Starting at 0 lets the test see the flash set it to 0.5.
		gun._muzzleBlastLight.intensity = 0;
		gun._bulletHole = new GameObject("Hole");
		gun._impactSparks = new GameObject("Sparks");
		gun._fireAudioList = new AudioClip[0];
		gun._1stShootFrom = go.transform;
		gun._1stShootTo = target.transform;
		// A mask of -1 has every layer bit set, so any layer can be hit.
		gun._layerMask = -1;
		go.SetActive(true);
		Frames(1);
		return gun;
	}

	static void Fire(AIGunLogic gun)
	{
		gun.gameObject.SendMessage("FirePrimary", "fire");
		Frames(1);
	}

	static float Damage() => GameObject.Find("Target").GetComponent<Probe>().damage;

	[Fact]
	public void GunEquipsFiresReloadsAndIsSwitchedAway()
	{
		var gun = Gun();
		Assert.True(gun.dataController.initialized);
		// A fresh gun holds 200 rounds. One shot uses one, lights the muzzle, pushes the target to
		// velocity 100 along z, parents a hole to it, spawns sparks and deals 5/1.5, the Medium
		// figure.
		Assert.Equal(200f, gun.dataController.current);
		gun.gameObject.SendMessage("FirePrimary", "fire");
		Assert.Equal(199f, gun.dataController.current);
		Assert.Equal(0.5f, gun._muzzleBlastLight.intensity);
		Assert.True(gun._muzzleBlast.activeInHierarchy);
		Assert.True(GameObject.Find("Target").GetComponent<Rigidbody>().velocity == new Vector3(0, 0, 100));
		Assert.Equal(GameObject.Find("Target").transform, GameObject.Find("Hole(Clone)").transform.parent);
		Assert.NotNull(GameObject.Find("Sparks(Clone)"));
		Assert.Equal(5f / 1.5f, Damage(), 4);
		// Ten frames later the flash is off.
		Frames(10);
		Assert.False(gun._muzzleBlast.activeInHierarchy);
		gun.gameObject.SendMessage("ReloadWeapon");
		Assert.Equal(200f, gun.dataController.current);
		// The gun is destroyed after more than 29 but no more than 31 frames, about half a second.
		gun.gameObject.SendMessage("SwitchWeapon", "clip");
		Frames(29);
		Assert.NotNull(GameObject.Find("Gun"));
		Frames(2);
		Assert.Null(GameObject.Find("Gun"));
	}

	/// <summary>
	/// Damage is 5 divided by 2, 1.5 or 1 for Poor, Medium and High.
	/// </summary>
	[Theory]
	[InlineData(Accuracy.Poor, 2.5f)]
	[InlineData(Accuracy.Medium, 5f / 1.5f)]
	[InlineData(Accuracy.High, 5f)]
	public void GunDamageFollowsAccuracy(Accuracy accuracy, float damage)
	{
		var gun = Gun();
		gun.accuracy = accuracy;
		Fire(gun);
		Assert.Equal(damage, Damage(), 4);
	}

	[Fact]
	public void GunFiresOncePerFireRate()
	{
		var gun = Gun();
		// The second shot, one frame later, is refused by the fire rate; after 30 more frames a
		// third one fires.
		Fire(gun);
		Fire(gun);
		Assert.Equal(199f, gun.dataController.current);
		Frames(30);
		Fire(gun);
		Assert.Equal(198f, gun.dataController.current);
	}

	[Theory]
	[InlineData(null)]
	[InlineData("FirePrimaryStop")]
	[InlineData("ReloadWeapon")]
	public void GunBurstPausesUntilTheDelayOrAReset(string reset)
	{
		var gun = Gun();
		// With no fire-rate wait and bursts of two, four Fire calls land two hits; the next hit
		// needs 60 frames, the one-second delay, or a FirePrimaryStop or ReloadWeapon message.
		gun._fireRate1 = 0;
		gun._burstMax = 2;
		gun._burstDelay = 1;
		Fire(gun);
		Fire(gun);
		Fire(gun);
		Fire(gun);
		Assert.Equal(2 * 5f / 1.5f, Damage(), 4);
		if (reset == null)
			Frames(60);
		else
			gun.gameObject.SendMessage(reset);
		Fire(gun);
		Assert.Equal(3 * 5f / 1.5f, Damage(), 4);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void GunFiresWithoutAMuzzleLightOrBlast(bool blast)
	{
		var gun = Gun();
		// Firing still uses ammo with no light, and with no blast at all; a blast that remains is
		// inactive after Fire's frame.
		gun._muzzleBlastLight = null;
		if (!blast)
			gun._muzzleBlast = null;
		Fire(gun);
		Assert.Equal(199f, gun.dataController.current);
		Assert.False(blast && gun._muzzleBlast.activeInHierarchy);
	}

	[Fact]
	public void EmptyGunOnlyClicksAndKeepsItsAmmoOnEquip()
	{
		var gun = Gun();
		// UseWeapon keeps the empty gun at 0, and firing then only plays the empty clip, dealing
		// no damage and leaving no hole.
		gun._emptyMagazineSnd = new AudioClip();
		gun.dataController.current = 0;
		gun.gameObject.SendMessage("UseWeapon");
		Assert.Equal(0f, gun.dataController.current);
		Fire(gun);
		Assert.Equal(new[] { gun._emptyMagazineSnd }, gun._audioSrcFire1.played);
		Assert.Equal(0f, Damage());
		Assert.Null(GameObject.Find("Hole(Clone)"));
	}

	[Theory]
	[InlineData("Wall", true)]
	[InlineData("Player", false)]
	[InlineData("Untagged", false)]
	[InlineData("NoBulletHoles", false)]
	[InlineData("InteractDoor", false)]
	public void BulletHolesOnlyOnOrdinaryTags(string tag, bool hole)
	{
		// Among these tags only Wall gets a hole, and every tag but Player gets sparks.
		Fire(Gun(tag));
		Assert.Equal(hole, GameObject.Find("Hole(Clone)") != null);
		Assert.Equal(tag != "Player", GameObject.Find("Sparks(Clone)") != null);
	}

	[Fact]
	public void BlinkingLightTogglesAfterRandomWaits()
	{
		var go = new GameObject("BlinkingLight");
		var light = go.AddComponent<Light>();
		go.AddComponent<BlinkingLight>();
		float last = 0;
		int toggles = 0;
		// Ten seconds are sampled, with gaps measured from time 0. Gaps of at most 2.02 s give at
		// least 5 toggles, and gaps of at least 0.2 s allow at most 50.
		for (int i = 0; i < 600; i++)
		{
			bool was = light.enabled;
			Engine.Frame(1 / 60f);
			if (light.enabled == was)
				continue;
			Assert.InRange(Time.time - last, 0.2f, 2.02f);
			last = Time.time;
			toggles++;
		}
		Assert.InRange(toggles, 5, 50);
	}

	[Fact]
	public void FpsCounterShowsTheAverageEveryHalfSecond()
	{
		var go = new GameObject("FPS");
		var text = go.AddComponent<GUIText>();
		go.AddComponent<FPS_Counter>();
		// The text stays empty for 29 frames and reads 60.00 after 32, matching the fixed 60
		// frames per second.
		Frames(29);
		Assert.Equal("", text.text);
		Frames(3);
		Assert.Equal("60.00", text.text);
	}

	[Fact]
	public void FpsCounterWithoutGuiTextDisablesItself()
	{
		// Without a GUIText the counter has disabled itself within 40 frames.
		var counter = new GameObject("FPS").AddComponent<FPS_Counter>();
		Frames(40);
		Assert.False(counter.enabled);
	}

	[Fact]
	public void GemDropsOnceWithOneRigidbody()
	{
		var gem = new GameObject("Gem");
		gem.AddComponent<BoxCollider>().isTrigger = true;
		gem.AddComponent<Gem>();
		// A second Drop adds no further Rigidbody.
		gem.SendMessage("Drop");
		gem.SendMessage("Drop");
		Assert.False(gem.GetComponent<BoxCollider>().isTrigger);
		Assert.Single(gem.components.OfType<Rigidbody>());
	}

	[Fact]
	public void PersistentDataIsWrittenOnceThenLogged()
	{
		// The first run writes Test1.xml. Engine.Reset keeps Fixture's per-test
		// persistentDataPath, so a second run finds the file, logs both values and leaves it
		// unchanged.
		new GameObject("PersistentData").AddComponent<JSPersistentDataExample>();
		Frames(1);
		string file = File.ReadAllText(Path.Combine(Application.persistentDataPath, "JS_TEST", "Test1.xml"));
		Assert.Contains("<MyString>Pi</MyString>", file);
		Assert.Contains("<MyFloat>3.14</MyFloat>", file);
		Engine.Reset();
		var stdout = Console.Out;
		var output = new StringWriter();
		Console.SetOut(output);
		new GameObject("PersistentData").AddComponent<JSPersistentDataExample>();
		Frames(1);
		Console.SetOut(stdout);
		Assert.Contains("JS_TEST.Test1.MyString: Pi", output.ToString());
		Assert.Contains("JS_TEST.Test1.MyFloat: 3.14", output.ToString());
		Assert.Equal(file, File.ReadAllText(Path.Combine(Application.persistentDataPath, "JS_TEST", "Test1.xml")));
	}

	[Fact]
	public void SkinnedMeshIsShownDuringTheAnimationOnly()
	{
		Example.Build();
		Do("wait 0.1");
		Assert.Null(GameObject.Find("Mesh"));
		// The built scene hides the mesh; AnimationStarted shows it within 1.1 s, and it is hidden
		// again after 4 more seconds.
		Do("send MeshHider AnimationStarted", "wait 1.1");
		Assert.NotNull(GameObject.Find("Mesh"));
		Do("wait 4");
		Assert.Null(GameObject.Find("Mesh"));
	}

	[Fact]
	public void SkinnedMeshIsHiddenOnEachEnable()
	{
		var hider = new GameObject("MeshHider").AddComponent<SkinnedMeshHide>();
		hider._meshToHide = new GameObject("Mesh");
		// Re-enabling the component and reactivating its object each hide the mesh again.
		hider.enabled = false;
		hider.enabled = true;
		Assert.Null(GameObject.Find("Mesh"));
		hider._meshToHide.SetActive(true);
		hider.gameObject.SetActive(false);
		hider.gameObject.SetActive(true);
		Assert.Null(GameObject.Find("Mesh"));
	}

	static ProGrids Grid(Vector3 position, Vector3 forward, bool orthographic = true)
	{
		// An existing ProGrids is reused, so a test can configure it first. The camera is turned
		// to look along forward, and one gizmo pass is drawn into a cleared list.
		var grids = GameObject.Find("ProGrids")?.GetComponent<ProGrids>() ?? new GameObject("ProGrids").AddComponent<ProGrids>();
		var camera = new GameObject("SceneView").AddComponent<Camera>();
		camera.orthographic = orthographic;
		camera.transform.position = position;
		camera.transform.rotation = Quaternion.FromToRotation(Vector3.forward, forward);
		Gizmos.drawn.Clear();
		Engine.DrawGizmos(camera);
		return grids;
	}

	[Fact]
	public void GridIsDrawnInTheGizmoPass()
	{
		Example.Build();
		Do("gizmos");
		// The scene's pass draws 104 lines, the last one in the XZ colour.
		Assert.Equal(104, Gizmos.drawn.Count);
		Assert.Equal(GameObject.Find("ProGrids").GetComponent<ProGrids>().gridLineColor_XZ, Gizmos.drawn.Last().color);
	}

	[Theory]
	[InlineData(0, -1, 0, 0)]
	[InlineData(0, 0, 1, 1)]
	[InlineData(1, 0, 0, 2)]
	public void GridLiesInThePlaneFaced(float x, float y, float z, int plane)
	{
		var forward = new Vector3(x, y, z);
		var grids = Grid(Vector3.zero, forward);
		// Looking along y, z or x picks plane index 0, 1 or 2, and a zero dot product with the
		// view direction keeps every line in that plane.
		Assert.Equal(new[] { grids.gridLineColor_XZ, grids.gridLineColor_XY, grids.gridLineColor_YZ }[plane], Gizmos.drawn.Last().color);
		Assert.All(Gizmos.drawn, line => Assert.Equal(0f, Vector3.Dot(line.direction, forward), 3));
	}

	[Theory]
	[InlineData(false, 0f)]
	[InlineData(true, 0.1f)]
	public void GridIsNotDrawnForAPerspectiveOrTiltedCamera(bool orthographic, float tilt)
	{
		// A perspective camera and a view tilted 0.1 off straight down both draw nothing.
		Grid(Vector3.zero, new Vector3(tilt, -1, 0), orthographic);
		Assert.Empty(Gizmos.drawn);
	}

	[Fact]
	public void GridIsNotDrawnWhenHidden()
	{
		// Created before Grid, so Grid reuses this hidden grid.
		new GameObject("ProGrids").AddComponent<ProGrids>().showGrid = false;
		Grid(Vector3.zero, Vector3.down);
		Assert.Empty(Gizmos.drawn);
	}

	[Fact]
	public void GridCentreSnapsAheadOfTheCamera()
	{
		// Looking down from y 50 puts the centre 10 units ahead at y 40, with 3.37 and 7.1 snapped
		// to the 0.25 multiples 3.25 and 7.
		var grids = Grid(new Vector3(3.37f, 50, 7.1f), Vector3.down);
		Assert.True(grids.gridCenterPos == new Vector3(3.25f, 40, 7));
	}

	[Fact]
	public void GridTwentyUnitsWideHasEightyThreeLinesAcross()
	{
		// A wider screen than Fixture's 1024 changes the line count; here 83 lines run along +z.
		Screen.width = 1536;
		Grid(Vector3.zero, Vector3.down);
		Assert.Equal(83, Gizmos.drawn.Count(line => line.direction.x == 0 && line.direction.z > 0));
	}
}

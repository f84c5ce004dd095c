using System;
using System.IO;
using FPSControl;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from an empty scene, time 0 and nothing saved.</summary>
public abstract class Fixture
{
	protected Fixture()
	{
		Engine.Reset();
		PlayerPrefs.DeleteAll();
		GUI.drawn.Clear();
		Gizmos.drawn.Clear();
		Application.isPlaying = true;
		Application.loadedLevel = 0;
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
		Screen.width = 1024;
		Cursor.visible = true;
		Screen.lockCursor = false;
	}

	protected static void Do(params string[] commands)
	{
		foreach (var command in commands)
			Assert.True(Example.Command(command), command);
	}

	protected static string Text(string name) => GameObject.Find(name).GetComponent<UnityEngine.UI.Text>().text;
}

/// <summary>A target that keeps the damage it is sent.</summary>
public class Probe : MonoBehaviour
{
	public float damage;

	void ApplyDamage(DamageSource source) => damage += source.damageAmount;
}

using System;
using UnityEngine;
using Boo.Lang;
using Boo.Lang.Runtime;

/// <summary>
/// Declares no fields or methods, so it adds no behaviour of its own.
/// </summary>
[Serializable]
public class ShockTrooperAI : MonoBehaviour
{
	public ShockTrooperAI()
	{
	}
}

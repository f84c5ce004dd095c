// Stand-in for the RAIN AI asset (RAIN.Core, an outside asset): an AI rig whose working memory
// keeps the items that scripts set, for the AI to read.
using System.Collections.Generic;
using UnityEngine;

namespace RAIN.Core
{
	public class AIRig : MonoBehaviour
	{
		public AI AI = new AI();
	}

	public class AI
	{
		public WorkingMemory WorkingMemory = new WorkingMemory();
	}

	public class WorkingMemory
	{
		readonly Dictionary<string, object> items = new Dictionary<string, object>();

		public void SetItem<T>(string itemName, T value) => items[itemName] = value;

		public T GetItem<T>(string itemName) => items.TryGetValue(itemName, out var value) ? (T)value : default;
	}
}

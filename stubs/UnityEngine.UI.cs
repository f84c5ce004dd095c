// Stand-in for Unity's UI package (UnityEngine.UI), which can't run here: a Text keeps its text.
namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}
}

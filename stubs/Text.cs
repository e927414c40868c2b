// Stand-in for the Unity engine's UI text (UnityEngine.UI.Text): it keeps its text and colour.
namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text = string.Empty;
		public Color color;
	}
}

// Stand-in for the engine's UI text (UnityEngine.UI, not rebuilt).
namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public string text;
	}
}

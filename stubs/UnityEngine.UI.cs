// Stand-in for the engine's UI text: it only holds the string that the scripts set.
namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text;
	}
}

// Stand-in for the Unity engine (UnityEngine.UI): the text component, only what the game calls.
// Written for this project from the game's calls; nothing in it comes from Unity.
namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		/// <summary>
		/// Null stays null here; Unity stores an empty string instead.
		/// </summary>
		public string text { get; set; } = "";
	}
}

using UnityEngine;
using UnityEngine.EventSystems;

namespace Photon.Chat.UtilityScripts
{
	public class EventSystemSpawner : MonoBehaviour
	{
		/// <summary>
		/// Unity event function. Called on first frame.
		/// Checks if an EventSystem is existing in the scene and creates one if none is found.
		/// </summary>
		void Start()
		{
			// UI clicks and hovers need an EventSystem, so one with a standalone input module is
			// added when the scene lacks it.
			if (FindObjectOfType<EventSystem>() == null)
			{
				GameObject obj = new GameObject("EventSystem");
				obj.AddComponent<EventSystem>();
				obj.AddComponent<StandaloneInputModule>();
			}
		}
	}
}

using UnityEngine;

namespace Photon.Chat.UtilityScripts
{
	public class OnStartDelete : MonoBehaviour
	{
		/// <summary>
		/// Unity event function. Called on first frame.
		/// Removes the GameObject to which this component is attached from the hierarchy.
		/// </summary>
		void Start()
		{
			// Destroy is deferred to the end of the frame, so the object still exists until then.
			Destroy(gameObject);
		}
	}
}

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace Photon.Chat.UtilityScripts
{
	/// <summary>
	/// Text is required because Awake caches it and every colour change writes to it.
	/// </summary>
	[RequireComponent(typeof(Text))]
	public class TextButtonTransition : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
	{
		private Text	_text;

		public Selectable	Selectable;

		public Color		NormalColor	= Color.white;

		public Color		HoverColor	= Color.black;

		/// <summary>
		/// Awake is called when the script instance is being loaded.
		/// </summary>
		public void Awake()
		{
			_text = GetComponent<Text>();
		}

		/// <summary>
		/// OnEnable is called when the object becomes enabled and active.
		/// </summary>
		public void OnEnable()
		{
			// Resetting on both enable and disable keeps the hover colour from sticking if the
			// object is hidden while hovered.
			_text.color = NormalColor;
		}

		/// <summary>
		/// This function is called when the behaviour becomes disabled () or inactive.
		/// </summary>
		public void OnDisable()
		{
			_text.color = NormalColor;
		}

		/// <summary>
		/// Raises the pointer enter event.
		/// </summary>
		/// <param name="eventData">Event data.</param>
		public void OnPointerEnter(PointerEventData eventData)
		{
			// With no Selectable assigned, hover always applies; with a non-interactable one, the
			// colour is left unchanged.
			if (Selectable != null && !Selectable.IsInteractable())
			{
				return;
			}

			_text.color = HoverColor;
		}

		/// <summary>
		/// Raises the pointer exit event.
		/// </summary>
		/// <param name="eventData">Event data.</param>
		public void OnPointerExit(PointerEventData eventData)
		{
			if (Selectable != null && !Selectable.IsInteractable())
			{
				return;
			}
			
			_text.color = NormalColor;
		}
	}
}

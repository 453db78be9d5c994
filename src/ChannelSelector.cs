using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Helps handling joining a chat channel through the graphical user interface. 
/// Gets attached to UI elements of the Graphic User Interface.
/// </summary>
public class ChannelSelector : MonoBehaviour, IPointerClickHandler
{
	/// <summary>
	/// Name of the channel, which shall be joined when a click is detected on the GameObject with this component.
	/// </summary>
	public string Channel;

	/// <summary>
	/// Set's the Channel public property.
	/// </summary>
	/// <param name="channel">Channel.</param>
	public void SetChannel(string channel)
	{
		this.Channel = channel;


		// The name is shown on the first Text found on this object or its children.
		Text t = GetComponentInChildren<Text>();
		t.text = this.Channel;
	}
	
	/// <summary>
	/// Raises the pointer click event and tells the GUI to show the channel which is referenced in this component.
	/// </summary>
	/// <param name="eventData">Event data.</param>
	public void OnPointerClick(PointerEventData eventData)
	{
		// Looked up on every click, so whichever ChatGui is in the scene at that moment receives
		// the channel.
		ChatGui chatGui = FindObjectOfType<ChatGui>();
		chatGui.ShowChannel(this.Channel);
	}
}

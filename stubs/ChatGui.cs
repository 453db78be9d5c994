// Stand-in for Photon Chat's demo ChatGui, which ChannelSelector calls: it shows the chosen
// channel's name in its own text.
using UnityEngine;
using UnityEngine.UI;

public class ChatGui : MonoBehaviour
{
    public Text CurrentChannelText;

    public void ShowChannel(string channelName)
    {
        CurrentChannelText.text = channelName;
    }
}

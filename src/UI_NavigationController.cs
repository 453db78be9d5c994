using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows one screen at a time and remembers the screens left behind, so each can be gone back to.
/// </summary>
public class UI_NavigationController : MonoBehaviour
{
    public GameObject mainScreen;

    private GameObject currentScreen;
    private readonly Stack<GameObject> previousScreens = new Stack<GameObject>();

    private void Awake()
    {
        currentScreen = mainScreen;
    }

    public void OpenScreen(GameObject screen)
    {
        currentScreen.SetActive(false);
        previousScreens.Push(currentScreen);

        currentScreen = screen;
        currentScreen.SetActive(true);
    }

    public void OpenPreviousScreen()
    {
        if (previousScreens.Count == 0)
        {
            return;
        }

        currentScreen.SetActive(false);
        currentScreen = previousScreens.Pop();
        currentScreen.SetActive(true);
    }

    public void OpenMainScreen()
    {
        previousScreens.Clear();

        currentScreen.SetActive(false);
        currentScreen = mainScreen;
        currentScreen.SetActive(true);
    }
}

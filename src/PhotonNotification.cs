/*
 * Shows text messages one after another through an animator trigger, 2.5 seconds apart, and queues
 * any that arrive while one is showing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PhotonNotification : MonoBehaviour
{
    const string SHOW_NOTIFICATION_TRIGGER = "Show";

    public static PhotonNotification instance;

    public Text notificationText;

    Animator animator;
    Queue<string> notifications = new Queue<string>();
    bool queueInProcess;

    private void OnEnable()
    {
        instance = this;
        animator = GetComponent<Animator>();
    }

    public void Print(string text)
    {
        notifications.Enqueue(text);

        // A message added during a run is picked up by the loop already running, so only one
        // coroutine works the queue at a time.
        if (!queueInProcess)
            StartCoroutine("StartQueueOfNotifications");
    }
    
    IEnumerator StartQueueOfNotifications()
    {
        queueInProcess = true;

        while (notifications.Count != 0)
        {
            ShowNotification(notifications.Dequeue());
            // For example, three Print calls at once show at 0, 2.5 and 5 seconds, and the flag
            // clears at 7.5 seconds.
            yield return new WaitForSeconds(2.5f);
        }
        
        queueInProcess = false;
    }

    void ShowNotification(string text)
    {
        animator.SetTrigger(SHOW_NOTIFICATION_TRIGGER);
        notificationText.text = text;
    }
}

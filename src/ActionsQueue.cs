/*
 * Runs queued callbacks one at a time, spaced out over frames by Unity coroutines. The short queue
 * waits 0.5 s before and after each action and halts while paused; the longer queue waits 0.5 s
 * before and 2.5 s after each action and ignores pausing. Adding to an idle queue starts its
 * coroutine, which exits once that queue empties. In PvP multiplayer, each peer reports each
 * finished short action to the others through buffered Photon RPCs, and the short queue checks
 * those flags before running the next one.
 */
using Photon.Pun;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;



public class ActionsQueue : MonoBehaviourPun
{
    public static ActionsQueue instance;

    public Queue<Action> actions;
    public Queue<Action> longerActions;

    WaitForSeconds actionsDelay;
    WaitForSeconds longerActionsDelay;

    bool queueInProcess;
    bool longerQueueInProcess;

    bool paused;

    bool clientFinishedAction = true;
    bool masterFinishedAction = true;

    void OnEnable()
    {
        instance = GetComponent<ActionsQueue>();
        actions = new Queue<Action>();
        longerActions = new Queue<Action>();

        // Created once and reused by every wait in both loops.
        actionsDelay = new WaitForSeconds(0.5f);
        longerActionsDelay = new WaitForSeconds(2.5f);
    }



    public void AddAction(Action action)
    {
       

            actions.Enqueue(action);
            if (!queueInProcess)
                StartCoroutine("StartActions");
    }

    public void AddLongerAction(Action action)
    {
        longerActions.Enqueue(action);
        if (!longerQueueInProcess)
            StartCoroutine("StartLongerActions");
    }



    IEnumerator StartActions()
    {
        queueInProcess = true;
        while (actions.Count > 0)
        {
            while (paused)
            {
                yield return null;
            }

            if (Controller.instance.game.type == GameType.PvPMultiplayer)
            {
                // Blocks only while neither flag is set, so a finish report from either peer lets
                // the next action start.
                while (masterFinishedAction== false && clientFinishedAction==false)
                {
                    yield return null;
                }
            }

            yield return actionsDelay;

            // Cleared before invoking, so the wait above holds until a new report arrives after
            // this action.
            clientFinishedAction = false;
            masterFinishedAction = false;

            Action action = actions.Dequeue();
            action.Invoke();

            yield return actionsDelay;

            if (!PhotonNetwork.IsMasterClient && Controller.instance.game.type == GameType.PvPMultiplayer)
            {
                photonView.RPC("RPC_ClientFinishedAction", RpcTarget.AllBuffered);
            }
            else if (PhotonNetwork.IsMasterClient && Controller.instance.game.type == GameType.PvPMultiplayer)
            {
                photonView.RPC("RPC_MasterFinishedAction", RpcTarget.AllBuffered);

            }
        }
        queueInProcess = false;
    }

    IEnumerator StartLongerActions()
    {
        longerQueueInProcess = true;
        while (longerActions.Count > 0)
        {
            yield return actionsDelay;

            Action action = longerActions.Dequeue();
            action.Invoke();

            yield return longerActionsDelay;
        }

        longerQueueInProcess = false;
    }

    public void Pause()
    {
        paused = true;
    }

    public void ResumeWithDelay(float delay)
    {
        Invoke("Resume", delay);
    }

    void Resume()
    {
        paused = false;
    }

    public void Clear()
    {
        actions.Clear();
        // The string form matches the string-based StartCoroutine call; the longer queue keeps
        // running.
        StopCoroutine("StartActions");
       
        // Reset so the next AddAction starts a fresh coroutine.
        queueInProcess = false;
    }

    [PunRPC]
    void RPC_ClientFinishedAction()
    {
        clientFinishedAction = true;
    }

    [PunRPC]
    void RPC_MasterFinishedAction()
    {
        masterFinishedAction = true;

    }

    /// <summary>
    /// Sets both flags as after a completed action, so the short queue does not wait on a finish
    /// report.
    /// </summary>
    public void ResetFinishedActionsBools()
    {
        masterFinishedAction = true;
        clientFinishedAction = true;
    }


}

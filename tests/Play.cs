using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One run of the game through the host, in this process: the same scenes and commands as the start.
/// </summary>
class Play
{
    public readonly HostSession Host;
    public readonly List<string> Output = new List<string>();

    public Play(int seed = 1, string data = null)
    {
        Data = data ?? Directory.CreateTempSubdirectory("dw").FullName;
        Debug.output = Output.Add;
        Host = new HostSession { Seed = seed, DataPath = Data };
        Host.Start();
    }

    public string Data { get; }

    public string Text { get { return string.Join("\n", Output); } }

    public Play Do(params string[] commands)
    {
        foreach (string command in commands) Host.Execute(command);
        return this;
    }

    /// <summary>Picks the sides on the shown pack and presses Let's Play; the match is dealt after 12 s.</summary>
    public static Play Match(string opponent = "AI", int seed = 1, string data = null)
    {
        var play = new Play(seed, data);
        play.Do("click Play", "wait 1", "drag Player1 AzazellMerlinus/Demons", "drag " + opponent + " AzazellMerlinus/Wizards",
            "wait 1", "click LetsPlay", "wait 12");
        return play;
    }

    public static GameManager Game { get { return GameManager.instance; } }

    public static GamePhaseController.GamePhase Phase { get { return Game.gamePhaseController.currentGamePhase; } }

    public static bool QueueIdle { get { return ActionsQueue.instance.actions.Count == 0; } }

    /// <summary>Runs the player loop until the condition holds, for at most the given game time.</summary>
    public bool Until(Func<bool> condition, float seconds = 60)
    {
        for (float t = 0; t < seconds; t += 0.1f)
        {
            if (condition()) return true;
            Host.Wait(0.1f);
        }
        return condition();
    }

    public void Player1Turn()
    {
        Assert.True(Until(() => Phase == GamePhaseController.GamePhase.Player1Turn && QueueIdle));
    }

    /// <summary>Puts a fresh card of the class in a new slot of Player 1's hand, dealt as CardDistributor deals.</summary>
    public CardController Give(string cardClass, Transform hand = null, GamePlayer owner = null)
    {
        hand = hand ?? Game.cardDistributor.player1Hand;
        GameObject slot = UnityEngine.Object.Instantiate(Game.cardDistributor.cardSlot, hand);
        GameObject card = UnityEngine.Object.Instantiate(Scenes.CardPrefab(cardClass), slot.transform, false);
        card.GetComponent<Card>().SetCardOwner(owner ?? Game.Player1);
        card.GetComponent<CardController>().cardSlot = slot;
        Host.Frame();
        return card.GetComponent<CardController>();
    }

    public static GameObject Find(string name)
    {
        return Resources.FindObjectsOfTypeAll<Transform>().First(t => t.name == name && t.gameObject.activeInHierarchy).gameObject;
    }
}

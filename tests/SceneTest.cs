using System;
using System.IO;
using admob;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

// The engine's state is static and shared, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts on a fresh install, no ad ready, time running, and reads what the run printed.</summary>
public abstract class SceneTest
{
    protected readonly StringWriter Printed = new StringWriter();

    protected SceneTest()
    {
        PlayerPrefs.DeleteAll();
        MainMenue.LevelNo = 1;
        MainMenue.PlayerCarCounter = 1;
        Time.timeScale = 1;
        Advertisement.Ready = false;
        Admob.Instance().interstitialReady = false;
        Console.SetOut(Printed);
    }

    protected static MainMenue Menu()
    {
        Example.Open(0);
        return UnityEngine.Object.FindObjectOfType<MainMenue>();
    }

    protected static Playmode Game(int level)
    {
        MainMenue.LevelNo = level;
        Example.Open(1);
        return UnityEngine.Object.FindObjectOfType<Playmode>();
    }

    protected static void StopOpponents(Playmode game)
    {
        foreach (GameObject car in game.ActivatedOpponentsCars)
            car.GetComponent<RCC_AICarController>().enabled = false;
    }
}

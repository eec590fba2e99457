/*
 * Tests of the game scene: each builds a level with the base class's Game, preset by PlayerPrefs,
 * drives it with Example commands, direct calls and Engine frames, and checks what Playmode and
 * TimeScript show and save. Waits of 0.1 s frames are chosen to fall either side of a moment.
 * Saved coins, completed levels and Time.timeScale are read back after a level ends.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests : SceneTest
{
    [Fact]
    public void StartingALevelSpawnsThePlayerAndFiveOpponents()
    {
        // Set before Game, so the level starts with this car and these coins.
        PlayerPrefs.SetString("PlayerCarName", "DIVE BOMB");
        PlayerPrefs.SetInt("PlayerCoins", 70);
        Playmode game = Game(6);
        Assert.True(game.Grounds[6].activeSelf);
        Assert.Equal(new[] { false, true }, game.Terrain.Select(t => t.activeSelf));
        Assert.Equal("( YOU ) ", game.Player.name);
        Assert.Equal("DIVE BOMB body", game.Player.transform.GetChild(0).name);
        Assert.Equal(game.PlayerPositionPerLevel[6].transform.position, game.Player.transform.position);
        Assert.Same(game.Player.transform, game.RCCCamera.GetComponent<RCC_Camera>().playerCar);
        Assert.Equal("70", game.PlayerCoins[0].text);
        // TotalCrash shows CrashPerLevel[6], which Example sets to 8.
        Assert.Equal("8", game.TotalCrash[0].text);
        for (int i = 0; i < 5; i++)
        {
            GameObject opponent = GameObject.Find(game.OpponentCarNames[i]);
            // Opponent i stands on spawn point i + 1 of level 6, at (10(i + 1), 0, 6).
            Assert.Equal(game.OpponentsPositionPerLevel[6].transform.GetChild(i).position, opponent.transform.position);
            Assert.NotNull(opponent.GetComponent<RCC_AICarController>().targetChase);
        }

        // Blank at first, 0:00 after 0.3 s; the task panel is up at 2.9 s and gone by 3.1 s.
        Assert.Equal("", game.GameTime[0].text);
        Example.Run("wait 0.3");
        Assert.Equal("0:00", game.GameTime[0].text);
        Example.Run("wait 2.6");
        Assert.True(game.TaskPanel.activeSelf);
        Example.Run("wait 0.2");
        Assert.False(game.TaskPanel.activeSelf);
    }

    [Fact]
    public void AnUnknownCarNameSpawnsCarOne()
    {
        PlayerPrefs.SetString("PlayerCarName", "NO SUCH CAR");
        // No car has that name, so the level falls back to car 1.
        Assert.Equal("ROAD RUNNER body", Game(1).Player.transform.GetChild(0).name);
    }

    [Fact]
    public void SavedCrashProgressResumesUntilItReachesTheTarget()
    {
        // Level 2's target is 4: a saved count of 3 resumes, a count of 4 starts again at 0.
        PlayerPrefs.SetInt("Level2OpponentsCounter", 3);
        Assert.Equal(3, Game(2).OpponentsCounter);
        PlayerPrefs.SetInt("Level2OpponentsCounter", 4);
        Assert.Equal(0, Game(2).OpponentsCounter);
    }

    [Fact]
    public void AliveOpponentsChaseThePlayerOrAnotherOpponentNeverThemselves()
    {
        Playmode game = Game(1);
        GameObject[] opponents = game.ActivatedOpponentsCars;
        RCC_AICarController[] ai = opponents.Select(o => o.GetComponent<RCC_AICarController>()).ToArray();
        // Cleared targets show the first assignment: none by 2.8 s, all five by 3.2 s.
        foreach (var car in ai)
            car.targetChase = null;
        Example.Run("wait 2.8");
        Assert.All(ai, car => Assert.Null(car.targetChase));
        Example.Run("wait 0.4");
        Assert.All(ai, car => Assert.NotNull(car.targetChase));

        // A disabled AI is left out as chaser and as target; 200 random rounds make it near
        // certain that each of the five possible targets turns up.
        ai[4].enabled = false;
        ai[4].targetChase = null;
        var chased = new HashSet<string>();
        for (int n = 0; n < 200; n++)
        {
            game.AssignTargetToOpponentsFunc();
            foreach (var car in ai.Take(4))
            {
                Assert.NotEqual(car.name, car.targetChase.name);
                chased.Add(car.targetChase.name);
            }
        }
        Assert.Null(ai[4].targetChase);
        Assert.Equal(opponents.Take(4).Select(o => o.name).Append("( YOU ) ").OrderBy(n => n), chased.OrderBy(n => n));
    }

    [Fact]
    public void TheTimerShowsScaledMinutesAndSeconds()
    {
        TimeScript time = Game(1).GetComponent<TimeScript>();
        // 65 s gives 1:05; 54.6 s more is 119.6 s, shown as 2:00, not 1:59; at timeScale 0 a 30 s
        // frame adds nothing.
        Engine.Frame(65);
        Assert.Equal("1:05", time.timer.text);
        Engine.Frame(54.6f);
        Assert.Equal("2:00", time.timer.text);
        Time.timeScale = 0;
        Engine.Frame(30);
        Assert.Equal("2:00", time.timer.text);
    }

    [Fact]
    public void EscapeAndButtonsPauseAndResume()
    {
        Playmode game = Game(1);
        AudioSource carSound = game.Player.transform.Find("All Audio Sources").GetComponent<AudioSource>();
        Example.Run("wait 1");
        // Escape after 1 s stops time, freezes the timer at 0:01, mutes music and car and shows
        // the banner; a second Escape undoes it.
        Example.Run("key Escape");
        Assert.True(game.PausePanel.activeSelf);
        Assert.True(game.MusicAudioSorce.mute && carSound.mute);
        Assert.Equal("0:01", game.GameTime[0].text);
        Assert.Equal(0, Time.timeScale);
        Assert.Contains("banner shown", Printed.ToString());

        Example.Run("key Escape");
        Assert.False(game.PausePanel.activeSelf || game.MusicAudioSorce.mute || carSound.mute);
        Assert.Equal(1, Time.timeScale);
        Assert.Contains("banner hidden", Printed.ToString());
        // After the Pause button, Escape is expected to close the panel.
        game.AllButtons("Pause");
        Example.Run("key Escape");
        Assert.False(game.PausePanel.activeSelf);
    }

    [Fact]
    public void InGameSettingsStopTimeAndSaveSlidersLive()
    {
        Playmode game = Game(1);
        game.AllButtons("Settings");
        Assert.Equal(0, Time.timeScale);
        // Time is stopped, yet a frame of deltaTime 0 still runs Update, so the slider's new value
        // is saved and applied within one frame.
        game.SoundSlider.value = 0.2f;
        Example.Run("wait 0.1");
        Assert.Equal(0.2f, PlayerPrefs.GetFloat("Sound"));
        Assert.Equal(0.2f, game.SoundAudioSorce.volume);
        game.AllButtons("SettingsBack");
        Assert.False(game.SettingsPanel.activeSelf);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void CarsLeavingTheRaceFillTheBoardsFromTheLastPlace()
    {
        Playmode game = Game(1);
        // The first car out lands at place 6 of the pause board, the second at place 5 of the
        // finished board.
        Example.Run("click CarPositioningFunc SMASHER");
        Example.Run("click CarPositioningFunc WRECKER");
        Assert.Equal("SMASHER", game.MissionPauseCarPositionsText[5].text);
        Assert.Equal("WRECKER", game.MissionFinishedCarPositionsText[4].text);
    }

    [Fact]
    public void ReachingTheCrashTargetWinsTheLevelAndUnlocksOnlyFromTheHighest()
    {
        PlayerPrefs.SetInt("PlayerCoins", 100);
        Playmode game = Game(1);
        // Level 1's target is 3, so a count of 2 does not finish it.
        game.OpponentsCounter = 2;
        game.GameFinishedFunc();
        Assert.False(game.LevelFinishedPanel.activeSelf);

        game.OpponentsCounter = 3;
        game.GameFinishedFunc();
        Assert.True(game.LevelFinishedPanel.activeSelf && game.CongratulationsPanel.activeSelf);
        // Winning from 100 coins saves 500 and sets LevelComplets to 2; a higher saved value, as
        // below, is kept.
        Assert.Equal(500, PlayerPrefs.GetInt("PlayerCoins"));
        Assert.Equal(2, PlayerPrefs.GetInt("LevelComplets"));
        Assert.Equal("( YOU ) ", game.MissionFinishedCarPositionsText[0].text);
        Assert.Equal("WRECKER", game.MissionFinishedCarPositionsText[1].text);
        Assert.Equal(0, Time.timeScale);

        PlayerPrefs.SetInt("LevelComplets", 3);
        game = Game(1);
        game.OpponentsCounter = 3;
        game.GameFinishedFunc();
        Assert.Equal(3, PlayerPrefs.GetInt("LevelComplets"));
    }

    [Fact]
    public void TheLevelFailsOnceNoOpponentDrives()
    {
        Playmode game = Game(1);
        // With opponents stopped and the target unmet, 3.5 s is enough for the level to end as a
        // loss.
        StopOpponents(game);
        Example.Run("wait 3.5");
        Assert.True(game.LevelFinishedPanel.activeSelf);
        Assert.False(game.CongratulationsPanel.activeSelf);
        Assert.Equal("( YOU ) ", game.MissionFinishedCarPositionsText[0].text);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void TheLevelDoesNotFailWhenTheTargetIsMetOrThePlayerIsDead()
    {
        Playmode game = Game(1);
        game.OpponentsCounter = 3;
        StopOpponents(game);
        Example.Run("wait 3.5");
        Assert.False(game.LevelFinishedPanel.activeSelf);

        game = Game(1);
        // An x scale of 0 on the health bar is how this test marks the player dead.
        game.Player.transform.GetChild(0).GetChild(1).localScale = new Vector3(0, 1, 1);
        StopOpponents(game);
        Example.Run("wait 3.5");
        Assert.False(game.LevelFinishedPanel.activeSelf);
    }

    [Fact]
    public void LeavingTheLevelLoadsTheRightScene()
    {
        Playmode game = Game(1);
        // Below the target this call changes nothing; the next one wins.
        game.GameFinishedFunc();
        game.OpponentsCounter = 3;
        game.GameFinishedFunc();
        game.AllButtons("Close");
        Assert.False(game.CongratulationsPanel.activeSelf);
        game.GameLink("https://example.com/more");
        Assert.Contains("Application.OpenURL: https://example.com/more", Printed.ToString());

        foreach ((string button, int level) in new[] { ("Restart", 1), ("Next", 2) })
        {
            // Restart and Next reload scene 1 at levels 1 and 2 with a new Playmode; NotSame reads
            // the old game before the assignment replaces it.
            Example.Run("click AllButtons " + button);
            Assert.Equal(1, Engine.Scene);
            Assert.Equal(level, MainMenue.LevelNo);
            Assert.NotSame(game, game = UnityEngine.Object.FindObjectOfType<Playmode>());
        }
        foreach (string button in new[] { "Home", "Garage" })
        {
            // Each button starts from a paused level and must bring timeScale back to 1.
            Game(1).AllButtons("Pause");
            Example.Run("click AllButtons " + button);
            Assert.Equal(0, Engine.Scene);
            Assert.Equal(1, Time.timeScale);
        }
    }
}

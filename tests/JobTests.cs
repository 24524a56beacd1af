/*
 * xUnit tests that play game flows through Program.Run and check the console text it prints. Play
 * points Console at a new writer for each call, so each assertion sees only the lines of that
 * call. xUnit makes a new instance for every test, so the constructor clears the static state the
 * tests share: PlayerPrefs, time scale and the game's static flags. Every test begins with a typed
 * load, and the number of frames each line plays decides in which call an effect shows up.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// Every job is played through the console host's command entry, as a user types it.
public class JobTests
{
    public JobTests()
    {
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        GameManager.AllowMovement = true;
        GameManager.MenuScreen = null;
        ButtonControllers.Iseverything = false;
        SplashController.isLs = true;
    }

    static string Play(params string[] lines)
    {
        var output = new StringWriter();
        // Each call swaps in a new writer, so the text returned holds only the output of these
        // lines.
        Console.SetOut(output);
        foreach (string line in lines)
        {
            Program.Run(line);
        }
        return output.ToString();
    }

    [Fact]
    public void MenuPlayBackAndLevelLoader()
    {
        // load and wait 0.25 play one frame each; the title must open only on the third frame, 0.5
        // s after the frame that built the menu.
        Assert.DoesNotContain("Title", Play("load 1-Menu", "wait 0.25"));
        Assert.Contains("Title opens", Play("wait 0.25"));
        // BtnPlay plays one frame and wait 1.5 plays six more; the level select panel must stay
        // hidden through these seven and show on the eighth.
        string played = Play("BtnPlay", "wait 1.5");
        Assert.Contains("MenuItem2 closes", played);
        Assert.DoesNotContain("+LevelSelectPanel", played);
        Assert.Contains("+LevelSelectPanel", Play("wait 0.25"));
        Assert.Contains("MenuItem1 opens", Play("BtnBack", "wait 1"));
        Assert.Contains("+GamePlayScreen\nLevelNameText shown\nText.text=Level3", Play("LevelLoader Level3", "wait 1", "show LevelNameText"));
    }

    [Fact]
    public void CollisionPromptOnlyForPlayer()
    {
        Assert.DoesNotContain("+Btn_EnterCar", Play("load Level1", "collide Enemy"));
        Assert.Contains("+Btn_EnterCar", Play("collide Player"));
    }

    [Fact]
    public void LevelStartByButtonAndByReturn()
    {
        // Btn_LevelStart plays one frame and wait 0.5 plays two; Level_Start stays shown through
        // them, and Dialogues shows within the next two.
        Assert.DoesNotContain("-Level_Start", Play("load Level1", "Btn_LevelStart", "wait 0.5"));
        Assert.Contains("+Dialogues", Play("wait 0.5"));
        // Once the level has started, Return plays no panel tween; on a freshly loaded level the
        // same key closes it and hides Level_Start.
        Assert.DoesNotContain("Panel_Anim", Play("key Return"));
        Assert.Contains("Panel_Anim closes\n-Level_Start", Play("load Level1", "key Return", "wait 1"));
    }

    [Fact]
    public void LevelCompleteRewardsOnlyTheHighestLevel()
    {
        // LevelsUnlocked reads as 1 when unset, so Level1 is the highest level: 100 coins and a
        // second level unlocked. Clearing Level1 again changes neither value.
        Assert.Contains("interstitial 4\n+Level_Complete\nEarnedCoins=100 LevelsUnlocked=2", Play("load Level1", "LevelComplete", "prefs"));
        Assert.Contains("EarnedCoins=100 LevelsUnlocked=2", Play("load Level1", "LevelComplete", "prefs"));
        PlayerPrefs.SetInt("LevelsUnlocked", 10);
        PlayerPrefs.SetInt("ShowAds", 1);
        // Level10, with every level unlocked and ShowAds set to 1, shows LastPanel with no
        // interstitial line, and the coins stay at 100.
        Assert.EndsWith("scene Level10\n+LastPanel\nEarnedCoins=100 LevelsUnlocked=10\n", Play("load Level10", "LevelComplete", "prefs"));
    }

    [Fact]
    public void LevelFail()
    {
        Assert.Contains("interstitial 5\n+Level_Fail", Play("load Level2", "LevelFail"));
    }

    [Fact]
    public void PauseAndResume()
    {
        Assert.Contains("interstitial 3\n+Level_Pause\n-B_Pause\n-InGame", Play("load Level1", "Btn_Pause"));
        Assert.Equal((0f, false), (Time.timeScale, GameManager.AllowMovement));
        // Btn_Resume restores time and movement at once. Its one frame and the two of wait 0.5
        // close the tween and bring back InGame, and Level_Pause is hidden only in the next two
        // frames.
        string resumed = Play("Btn_Resume", "wait 0.5");
        Assert.Equal((1f, true), (Time.timeScale, GameManager.AllowMovement));
        Assert.EndsWith("Panel_Anim closes\n+InGame\n", resumed);
        Assert.Contains("-Level_Pause", Play("wait 0.5"));
    }

    [Fact]
    public void RestartReloadsUnfrozen()
    {
        // Level_Load shows before the reload, and the level comes back with time running even
        // though it was paused.
        Assert.Contains("+Level_Load\nscene Level3", Play("load Level3", "Btn_Pause", "Btn_Restart"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void NextLevelSelectAndMainMenuOpenTheMenu()
    {
        ButtonControllers.Iseverything = true;
        Assert.Contains("scene 1-Menu\n-MainMenuPanel\n+LevelSelectPanel", Play("load Level2", "Btn_Pause", "Btn_Next"));
        Assert.Equal(("LevelSelect", false, false, 1f), (GameManager.MenuScreen, ButtonControllers.Iseverything, SplashController.isLs, Time.timeScale));
        // Btn_LevelSelect leaves the time scale at 0, so Time.time does not move during the wait,
        // and the menu's Title must not appear.
        string frozen = Play("load Level2", "Btn_Pause", "Btn_LevelSelect", "wait 1");
        Assert.Equal(0, Time.timeScale);
        Assert.Contains("+LevelSelectPanel", frozen);
        Assert.DoesNotContain("Title", frozen);
        Assert.Contains("MainMenuPanel shown", Play("load Level2", "Btn_MainMenu", "show MainMenuPanel"));
        Assert.Equal(("MainMenu", true), (GameManager.MenuScreen, ButtonControllers.Iseverything));
    }

    [Fact]
    public void CarInAndOut()
    {
        // The car button hides and the fade shows at the click. The coroutine then waits 1 s from
        // the click's time T, so the three frames played reach only T + 0.75, and the next frame,
        // at T + 1, swaps the sets.
        Assert.EndsWith("-Btn_EnterCar\n+FadeImage\n", Play("load Level1", "collide Player", "TopToCar", "wait 0.5"));
        Assert.Equal("+Btn_ExitCar\n-FadeImage\n+Car_Scene1\n+Car_Scene2\n-TopDownScene1\n-TopDownScene2\n", Play("wait 0.25"));
        Assert.EndsWith("+Btn_EnterCar\n-FadeImage\n-Car_Scene1\n-Car_Scene2\n+TopDownScene1\n+TopDownScene2\n", Play("CarToTop", "wait 1"));
    }

    [Fact]
    public void AllowMovement()
    {
        Play("load Level1", "AllowMovement false");
        Assert.False(GameManager.AllowMovement);
    }

    [Fact]
    public void RemoveFocusOnlyWhileFocusPanelShown()
    {
        Assert.Contains("-InGame", Play("load Level1", "RemoveFoucus InGame"));
        Assert.Equal("-FocusPanel\n", Play("RemoveFoucus FocusPanel", "RemoveFoucus B_Pause"));
    }

    [Fact]
    public void WeaponsGoRound()
    {
        Assert.Contains("-Weapon1\n+Weapon2", Play("load Level1", "ChanageWeapon"));
        Assert.Equal("+Weapon1\n-Weapon2\n", Play("ChanageWeapon"));
    }

    [Fact]
    public void CharacterSwitchesBars()
    {
        Assert.Contains("-Tony_Health_Bar_Bg\n+Jhony_Health_Bar_Bg\n+Companion_Tony_Health_Bar_Bg\n-Companion_Jhony_Health_Bar_Bg", Play("load Level1", "ChangeCharacter"));
        Assert.Equal("+Tony_Health_Bar_Bg\n-Jhony_Health_Bar_Bg\n-Companion_Tony_Health_Bar_Bg\n+Companion_Jhony_Health_Bar_Bg\n", Play("ChangeCharacter"));
    }

    [Fact]
    public void RunToggles()
    {
        Assert.Contains("IsRunning=True", Play("load Level1", "Run_Toggle", "show GameManager"));
    }

    [Fact]
    public void CrouchTogglesAndSwapsSprite()
    {
        Assert.Contains("IsCrouching=True", Play("load Level1", "Crouch_Toggle", "show GameManager"));
        // Build gives Btn_Crouch the Crouch sprite, so after one toggle it shows Stand and after a
        // second it shows Crouch again.
        Assert.Contains("Image.sprite=Stand", Play("show Btn_Crouch"));
        Assert.Contains("Image.sprite=Crouch", Play("Crouch_Toggle", "show Btn_Crouch"));
    }
}

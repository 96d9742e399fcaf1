/*
 * xUnit tests that build a fresh Game scene with given saved coins, play it through the stub frame
 * loop, press UIManager's buttons and check texts, panels, audio, saved prefs and time scale. All
 * of this is static state, so tests run one at a time and Start resets it before each build.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class UIManagerTests {
    /// <summary>
    /// LoadScene clears behaviours and coroutines left by an earlier test, timeScale is reset as a
    /// test may end at 0, and one frame runs Awake and Start to set the Instance fields.
    /// </summary>
    static UIManager Start(int coins) {
        SceneManager.LoadScene("Game");
        Time.timeScale = 1f;
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt("Coin", coins);
        UIManager ui = Example.BuildGame();
        Example.Run(1f / 60);
        return ui;
    }

    [Fact]
    public void TimerCountsDownToZeroAndCoinsShowTheSavedOnes() {
        UIManager ui = Start(7);
        Assert.Equal("60", ui.timerText.text);
        Assert.Equal("7", ui.coinValueText.text);
        // 70 s is past timeMax; the timer stops at 0 rather than going negative.
        Example.Run(70);
        Assert.Equal("0", ui.timerText.text);
    }

    [Fact]
    public void TimeOutBelowTheReviveCostShowsGameOverOnceASecondLater() {
        UIManager ui = Start(0);
        // Set after Awake read Coin, so 9 coins, one short of coinToRetrieve, lead to game over,
        // which saves them to Coin.
        GameManager._gotCoin = 9;
        Example.Run(60);
        Assert.True(AudioManager.Instance.mainMusic.mute);
        Assert.True(AudioManager.Instance.outOfTimeSound.isPlaying);
        Assert.False(ui.gameOverPanel.activeSelf);
        Example.Run(1.5f);
        Assert.True(ui.gameOverPanel.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(9, PlayerPrefs.GetInt("Coin"));
        // Unmuting and running on checks that the time-out isn't handled again once game over is
        // up.
        AudioManager.Instance.mainMusic.mute = false;
        Example.Run(1);
        Assert.False(AudioManager.Instance.mainMusic.mute);
    }

    [Fact]
    public void TimeOutAtTheReviveCostOffersRetrieveThatPaysAndRespawns() {
        UIManager ui = Start(10);
        Example.Run(61.5f);
        Assert.True(ui.retrievePanel.activeSelf);
        GameObject player = LevelManager.Instance.player;
        player.SetActive(false);
        player.transform.position.x = 5;
        ui.Retrieve();
        Assert.Equal(0, GameManager._gotCoin);
        Assert.False(ui.heart[0].activeSelf);
        Assert.False(AudioManager.Instance.mainMusic.mute);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(player.activeSelf);
        Assert.Equal(0, player.transform.position.x);
    }

    [Fact]
    public void GivingUpAndReplayingLetsTheTimerEndTheGameAgain() {
        UIManager ui = Start(10);
        Example.Run(61.5f);
        ui.ShowGameOver();
        Assert.False(ui.retrievePanel.activeSelf);
        Assert.True(ui.gameOverPanel.activeSelf);
        ui.Replay();
        // Replay only names the scene, so it is rebuilt here, and its Awake resets the statics
        // left by the first game.
        ui = Example.BuildGame();
        Example.Run(62);
        Assert.True(ui.retrievePanel.activeSelf);
    }

    [Fact]
    public void PauseFreezesTimeUntilResume() {
        UIManager ui = Start(0);
        ui.Pause();
        Assert.True(ui.pausePanel.activeSelf);
        Example.Run(5);
        Assert.Equal("60", ui.timerText.text);
        ui.Resume();
        Assert.False(ui.pausePanel.activeSelf);
        Example.Run(5);
        Assert.Equal("55", ui.timerText.text);
    }

    // Cleared at once, then with just under three quarters and half of timeMax left a second later.
    [Theory]
    [InlineData(0, 3, 3, 4)]
    [InlineData(14.5f, 2, 1, 3)]
    [InlineData(29.5f, 1, 1, 3)]
    public void LevelClearSavesStarsAndProgress(float played, int stars, int currentLevel, int level) {
        UIManager ui = Start(0);
        // Clearing CurrentLevel 3, equal to the saved Level, raises Level to 4; clearing level 1
        // leaves it at 3.
        PlayerPrefs.SetInt("Level", 3);
        PlayerPrefs.SetInt("CurrentLevel", currentLevel);
        GameManager._gotCoin = 6;
        Example.Run(played);
        ui.LevelClear();
        Example.Run(0.5f);
        Assert.False(ui.levelClearPanel.activeSelf);
        Example.Run(1);
        Assert.True(ui.levelClearPanel.activeSelf);
        Assert.Same(ui.starSpr[stars - 1], ui.starImg.sprite);
        Assert.Equal(stars, PlayerPrefs.GetInt("Star" + currentLevel));
        Assert.Equal(level, PlayerPrefs.GetInt("Level"));
        Assert.Equal(currentLevel + 1, PlayerPrefs.GetInt("CurrentLevel"));
        Assert.Equal(6, PlayerPrefs.GetInt("Coin"));
        Assert.Equal("6", ui.coinResultValue.text);
    }

    [Fact]
    public void SceneButtonsAskForTheirSceneWithTimeRunning() {
        UIManager ui = Start(0);
        foreach ((Action press, string scene) in new (Action, string)[] { (ui.Replay, "Game"), (ui.Back, "Home"), (ui.QuitToHome, "Home"), (ui.NextLevel, "Game") }) {
            // Time is stopped and the scene name emptied before each press, so each button must
            // itself restart time and name its scene.
            Time.timeScale = 0f;
            SceneManager.sceneToLoad = null;
            press();
            Assert.Equal(scene, SceneManager.sceneToLoad);
            Assert.Equal(1f, Time.timeScale);
        }
    }

    [Fact]
    public void SetHeartShowsThatManyFromTheFirstAndNoneOutsideOneToThree() {
        UIManager ui = Start(0);
        foreach (int count in new[] { 3, 2, 1, 0, 4 }) {
            ui.SetHeart(count);
            // Heart i shows when i is below count and count is at most 3: 2 shows the first two, 0
            // and 4 show none.
            Assert.Equal(Enumerable.Range(0, 3).Select(i => i < count && count <= 3), ui.heart.Select(heart => heart.activeSelf));
        }
    }
}

// Plays the engine's part: builds the Game scene from the game's classes, runs its frames at 60 a
// second and presses the buttons a player would, printing what the UI then shows.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// GameManager.Awake copies Coin into _gotCoin on the first frame, so 15 coins should show.
PlayerPrefs.SetInt("Coin", 15);
// The stub runs Awake and Start only at the next frame, so the Instance fields stay unset until
// Example.Run.
UIManager ui = Example.BuildGame();
Example.Run(2);
Show("Playing");
ui.Pause();
Example.Run(3);
Show("Paused 3 s");
ui.Resume();
// Paused seconds don't move the timer, so 2 plus 58.5 s puts play at 60.5 s, past timeMax of 60.
Example.Run(58.5f);
Show($"Out of time, music muted {AudioManager.Instance.mainMusic.mute}, sound {AudioManager.Instance.outOfTimeSound.isPlaying}");
// 15 coins reach coinToRetrieve of 10, so the revive panel rather than game over should come up.
Example.Run(1);
Show("A second later");
GameObject player = LevelManager.Instance.player;
// The player is hidden and moved so that Retrieve's respawn at the spawn point, x 0, shows.
player.SetActive(false);
player.transform.position.x = 7;
ui.Retrieve();
Show($"Retrieve, player active {player.activeSelf} at x {player.transform.position.x}");
ui.LevelClear();
Example.Run(1.5f);
Show($"Level clear, Star0 {PlayerPrefs.GetInt("Star0")}, Level {PlayerPrefs.GetInt("Level")}, CurrentLevel {PlayerPrefs.GetInt("CurrentLevel")}, Coin {PlayerPrefs.GetInt("Coin")}");
ui.NextLevel();
// The stub's LoadScene only clears the behaviours and records the name, so the scene is built
// again here.
if (SceneManager.sceneToLoad == "Game") ui = Example.BuildGame();
Example.Run(2);
Show("Next level");
Example.Run(60);
Show("Out of time");

void Show(string step) {
    Console.WriteLine($"{step}: timer {ui.timerText.text}, coins {ui.coinValueText.text}, time scale {Time.timeScale}, pause {ui.pausePanel.activeSelf}, revive {ui.retrievePanel.activeSelf}, game over {ui.gameOverPanel.activeSelf}, clear {ui.levelClearPanel.activeSelf}");
}

public static class Example {
    public static UIManager BuildGame() {
        new GameManager();
        new AudioManager { mainMusic = new AudioSource(), outOfTimeSound = new AudioSource() };
        new LevelManager { player = new GameObject(), spawnPoint = new Transform() };
        return new UIManager {
            maskPanel = Panel(), pausePanel = Panel(), retrievePanel = Panel(), gameOverPanel = Panel(), levelClearPanel = Panel(),
            timerText = new Text(), coinValueText = new Text(), coinResultValue = new Text(),
            heart = new[] { new GameObject(), new GameObject(), new GameObject() },
            starSpr = new[] { new Sprite(), new Sprite(), new Sprite() }, starImg = new Image(),
            timeMax = 60, coinToRetrieve = 10
        };
    }

    static GameObject Panel() {
        GameObject panel = new GameObject();
        panel.SetActive(false);
        return panel;
    }

    public static void Run(float seconds) {
        // Plays seconds times 60 frames of 1/60 s each, so Run(1.5f) is 90 frames.
        for (int frame = 0; frame < seconds * 60; frame++) MonoBehaviour.RunFrame(1f / 60);
    }
}

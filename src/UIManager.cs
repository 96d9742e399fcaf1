/*
 * Runs the in-game HUD and end-of-round screens. It counts down a level timer, mirrors the shared
 * coin count every frame, and shows the pause, retrieve, game-over and level-clear panels. Awake
 * registers it on GameManager so other code can reach it. When time runs out,
 * GameManager.isGameOver is set once and a coroutine either offers a retrieve for coins or ends
 * the game. Panels freeze play by setting Time.timeScale to 0, and resume or scene loads set it
 * back to 1, while coins, stars and unlocked levels are saved to PlayerPrefs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ChartboostSDK;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UIManager : MonoBehaviour {
    public GameObject maskPanel;

    // pause panel
    public GameObject pausePanel;

    // retrieve panel
    public GameObject retrievePanel;

    // gameover panel
    public GameObject gameOverPanel;

    // Level Clear Panel
    public GameObject levelClearPanel;

    public Text timerText;

    public Text coinValueText;

    public float timeMax;
    private float currentTimer;

    public GameObject[] heart;

    public int coinToRetrieve;

    // star image
    public Sprite[] starSpr;
    public Image starImg;

    // coin result
    public Text coinResultValue;

    void Awake() {
        GameManager._UIManager = this;
    }

    void Start() {
        currentTimer = timeMax;

        coinValueText.text = GameManager._gotCoin.ToString();

        AudioManager.Instance.mainMusic.mute = false;
    }

    void Update() {
        // Counting stops once the rounded-up value reaches 0, so currentTimer can settle slightly
        // below zero (0.01 minus a 0.02 frame gives -0.01, which rounds up to 0) and stays there.
        if (Mathf.CeilToInt(currentTimer) > 0) {
            currentTimer -= Time.deltaTime;
            timerText.text = Mathf.CeilToInt(currentTimer).ToString();
        }

        // Update sees 0 on every later frame, so the isGameOver check keeps the sound and
        // coroutine from starting more than once.
        if (Mathf.CeilToInt(currentTimer) == 0 && !GameManager.isGameOver) {
            AudioManager.Instance.PlayOutOfTime();
            // invoke gameover
            GameManager.isGameOver = true;
            StartCoroutine(GameOver());
        }

        coinValueText.text = GameManager._gotCoin.ToString();
    }

    public void Pause() {
        Chartboost.showInterstitial(CBLocation.Default);

        Time.timeScale = 0f;
        maskPanel.SetActive(true);
        pausePanel.SetActive(true);
    }

    public void Resume() {
        Time.timeScale = 1f;
        maskPanel.SetActive(false);
        pausePanel.SetActive(false);
    }

    public void Replay() {
        Time.timeScale = 1f;
        SceneManager.LoadScene("Game");
    }

    public void Back() {
        Time.timeScale = 1f;
        SceneManager.LoadScene("Home");
    }

    // gameover
    public IEnumerator GameOver() {
        // WaitForSeconds counts scaled time, so if play is paused during this second the coroutine
        // waits until timeScale is restored.
        yield return new WaitForSeconds(1f);

        if (Chartboost.hasInterstitial(CBLocation.Default)) {
            Chartboost.showInterstitial(CBLocation.Default);
        }

        // The cost is inclusive: with coinToRetrieve 10, a player holding exactly 10 coins is
        // offered a retrieve.
        if (GameManager._gotCoin >= coinToRetrieve) {
            ShowRetrieve();
        } else {
            ShowGameOver();
        }
    }

    // show retrieve
    void ShowRetrieve() {
        Time.timeScale = 0f;
        maskPanel.SetActive(true);
        retrievePanel.SetActive(true);
    }

    // show gameover
    public void ShowGameOver() {
        Time.timeScale = 0f;
        maskPanel.SetActive(true);
        retrievePanel.SetActive(false);
        // Closes the retrieve panel in case it is open, so only the game-over screen shows over
        // the mask.
        gameOverPanel.SetActive(true);

        // save gotcoin
        PlayerPrefs.SetInt("Coin", GameManager._gotCoin);
    }

    // levelclear
    public void LevelClear() {
        StartCoroutine(LevelClearIE());
    }

    private IEnumerator LevelClearIE() {
        yield return new WaitForSeconds(1f);

        if (Chartboost.hasInterstitial(CBLocation.Default)) {
            Chartboost.showInterstitial(CBLocation.Default);
        }

        Time.timeScale = 0f;
        maskPanel.SetActive(true);
        levelClearPanel.SetActive(true);

        // star assign
        int starCount = 0;
        // For example, with timeMax 60, 45 or more seconds left earns 3 stars, 30 up to 45 earns
        // 2, and anything less earns 1. The sprite index is always starCount minus 1.
        if (currentTimer >= 0.75f * timeMax) {
            // 3 star
            starCount = 3;
            starImg.sprite = starSpr[2];
        } else if (currentTimer >= 0.5f * timeMax && currentTimer < 0.75f * timeMax) {
            starCount = 2;
            starImg.sprite = starSpr[1];
        } else {
            starCount = 1;
            starImg.sprite = starSpr[0];
        }

        // The key uses CurrentLevel before it is advanced below, so the stars are saved against
        // the level just played.
        PlayerPrefs.SetInt("Star" + PlayerPrefs.GetInt("CurrentLevel").ToString(), starCount);

        // level assign
        int currentLevel = PlayerPrefs.GetInt("CurrentLevel");
        int _level = PlayerPrefs.GetInt("Level");
        // "Level" holds the highest unlocked level and only moves when that level is cleared. For
        // example, Level 4 and CurrentLevel 4 both become 5, while replaying level 2 sets only
        // CurrentLevel to 3.
        if (currentLevel == _level) {
            currentLevel += 1;
            PlayerPrefs.SetInt("Level", currentLevel);
            PlayerPrefs.SetInt("CurrentLevel", currentLevel);
        } else {
            currentLevel += 1;
            PlayerPrefs.SetInt("CurrentLevel", currentLevel);
        }

        PlayerPrefs.SetInt("Coin", GameManager._gotCoin);

        // coin value
        coinResultValue.text = GameManager._gotCoin.ToString();

        Chartboost.showInterstitial(CBLocation.Default);
    }

    // Retrieve
    public void Retrieve() {
        AudioManager.Instance.mainMusic.mute = false;
        GameManager._heart += 1;
        SetHeart(GameManager._heart);
        // The retrieve panel opens only when GameOver finds at least coinToRetrieve coins, so this
        // deduction starts from a total that covers the cost.
        GameManager._gotCoin -= coinToRetrieve;
        Time.timeScale = 1f;
        maskPanel.SetActive(false);
        retrievePanel.SetActive(false);
        LevelManager.Instance.SpawnPlayer();
    }

    public void QuitToHome() {
        Time.timeScale = 1f;
        SceneManager.LoadScene("Home");
    }

    public void NextLevel() {
        Time.timeScale = 1f;
        SceneManager.LoadScene("Game");
    }

    /// <summary>
    /// A value of 3, 2 or 1 shows that many icons starting from index 0. Any other value, such as
    /// 0, a negative number or more than 3, hides them all. The heart array needs at least three
    /// entries.
    /// </summary>
    public void SetHeart(int _heart) {
        if (_heart == 3) {
            heart[2].SetActive(true);
            heart[1].SetActive(true);
            heart[0].SetActive(true);
        } else if (_heart == 2) {
            heart[2].SetActive(false);
            heart[1].SetActive(true);
            heart[0].SetActive(true);
        } else if (_heart == 1) {
            heart[2].SetActive(false);
            heart[1].SetActive(false);
            heart[0].SetActive(true);
        } else {
            heart[2].SetActive(false);
            heart[1].SetActive(false);
            heart[0].SetActive(false);
        }
    }

}

/*
 * Resets the session's static state on Awake: no game over, three hearts, and coins loaded from
 * the saved Coin value.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {
    public static UIManager _UIManager;
    public static int _gotCoin;
    public static int _heart;
    public static bool isGameOver;

    void Awake() {
        isGameOver = false;
        _heart = 3;
        _gotCoin = PlayerPrefs.GetInt("Coin");
    }
}

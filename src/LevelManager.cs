/*
 * Shares the player and spawn point through a static Instance set in Awake; SpawnPlayer moves the
 * player there and reactivates it.
 */
using UnityEngine;

public class LevelManager : MonoBehaviour {
    public static LevelManager Instance;

    public GameObject player;
    public Transform spawnPoint;

    void Awake() {
        Instance = this;
    }

    public void SpawnPlayer() {
        player.transform.position = spawnPoint.position;
        player.SetActive(true);
    }
}

/*
 * Each frame, once the player's health reaches zero or below, disables the player component and
 * shows the game-over text.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameOver : MonoBehaviour {
    public PlayerController player;
    public Text gameOverText;

    void Start() {}

    void Update() {
        // This check keeps running on every frame after death, so both steps repeat each frame.
        if (player.health <= 0) {
            player.enabled = false;
            gameOverText.gameObject.SetActive(true);
        }
    }
}

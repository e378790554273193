/*
 * Turns on the game canvas at startup. When SpawnPlayer is called, it creates a networked player
 * near the spawner, hides the canvas and shows the scene camera.
 */
using Photon.Pun;
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public GameObject PlayerPrefab;
    public GameObject GameCanvas;
    public GameObject SceneCamera;

    private void Awake()
    {
        GameCanvas.SetActive(true);
    }
    public void SpawnPlayer()
    {
        float randomValue = Random.Range(-1f, 1f);
        // X is the spawner's x scaled by a random factor in [-1, 1], so an x of 5 with a factor of
        // -0.4 spawns at x = -2.
        PhotonNetwork.Instantiate(PlayerPrefab.name, new Vector2(transform.position.x * randomValue, transform.position.y), Quaternion.identity, 0);
        GameCanvas.SetActive(false);
        SceneCamera.SetActive(true);
    }
}

using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

/// <summary>
/// The player's state across scenes. Loader makes the one instance; it survives scene loads.
/// </summary>
public class GlobalGameManager : MonoBehaviour {
    public static GlobalGameManager instance;

    public int playerMaxEnergy = 100;
    public int playerCurrentEnergy = 100;
    public int playerInventorySize = 10;
    public int playerCurrentInventory;
    public int playerMoney;
    public int playerCoin;
    /// <summary>
    /// 1 to 3, the look of the player at home.
    /// </summary>
    public int playerCurrentLevel = 1;

    public bool hasKeyLevel1;
    public bool hasKeyLevel2;
    public bool hasKeyLevel3;
    public bool hasKeyLevel4;
    public bool hasKeyLevel5;
    public bool InGame;

    /// <summary>
    /// The tiles kept by ReloadGameObjects, by level number.
    /// </summary>
    public GroundController[][] levelTiles = new GroundController[6][];

    AudioSource music;

    void Awake () {
        instance = this;
        DontDestroyOnLoad (gameObject);
        music = GetComponent<AudioSource>();
    }

    public bool PlayMusic {
        get { return !music.mute; }
        set { music.mute = !value; }
    }

    public void backToMainMenu () {
        InGame = false;
        SceneManager.LoadScene (0);
    }

    public void ReloadGameObjects (int level) {
        List<GroundController> tiles = new List<GroundController>();
        foreach (GameObject tile in FindObjectOfType<GameManager>().gridInfo) {
            if (tile)
                tiles.Add(new GroundController(tile.GetComponent<GroundController>()));
        }
        levelTiles[level] = tiles.ToArray();
    }
}

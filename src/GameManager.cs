/*
 * Controls a level scene. When a GlobalGameManager exists, Awake caches the HUD sliders and money
 * text and reads this level's key flag. In every case it then indexes all GroundController tiles
 * into gridInfo by position and tints the next-level marker. Update copies player energy, capacity
 * and coins into the HUD each frame. SaveGridMap maps the scene's build index to a level number
 * for ReloadGameObjects.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour {

    public bool nextLevelUnlocked;
    
    private PlayerController playerController;
    private Slider energy;
    private Slider weight;
    private Text money;

    /// <summary>
    /// Indexed by x*30 + y from each tile's position; the highest index, 1200, is reached at x 40,
    /// y 0.
    /// </summary>
    public GameObject[] gridInfo = new GameObject[1201];
    
	void Awake () {
        // Without a GlobalGameManager the HUD fields stay null and nextLevelUnlocked keeps its
        // serialized value; Update returns early for that case.
        if (FindObjectOfType<GlobalGameManager>()) {
            //Load components from the player
            playerController = GameObject.Find("Player").GetComponent<PlayerController>();
            energy = GameObject.Find("Energy").GetComponent<Slider>();
            weight = GameObject.Find("Weight").GetComponent<Slider>();
            money = GameObject.Find("Money").GetComponent<Text>();

            energy.interactable = false;
            weight.interactable = false;

            energy.minValue = 0;
            weight.minValue = 0;

            int currentScene = SceneManager.GetActiveScene().buildIndex;
            // Build indices 2 to 6 are levels 1 to 5. Any other scene leaves nextLevelUnlocked
            // unchanged.
            if (currentScene == 2) {
                nextLevelUnlocked = GlobalGameManager.instance.hasKeyLevel1;
            }
            else if (currentScene == 3) {
                nextLevelUnlocked = GlobalGameManager.instance.hasKeyLevel2; 
            }
            else if (currentScene == 4)
            {
                nextLevelUnlocked = GlobalGameManager.instance.hasKeyLevel3;
            }
            else if (currentScene == 5)
            {
                nextLevelUnlocked = GlobalGameManager.instance.hasKeyLevel4;
            }
            else if (currentScene == 6)
            {
                nextLevelUnlocked = GlobalGameManager.instance.hasKeyLevel5;
            }
        }
        
        GroundController[] gridMap = FindObjectsOfType<GroundController>();
        for (int i = 0; i < gridMap.Length; i++) {
            // Positions are truncated to int, so tiles are expected on whole-unit coordinates; a
            // tile at (3, 7) lands in slot 3*30+7 = 97.
            int index = (int)gridMap[i].transform.position.x * 30 + (int)gridMap[i].transform.position.y;

            gridInfo[index] = gridMap[i].gameObject;
        }

        //Set next level index to unlock
        if (nextLevelUnlocked) {
            // Full white marks the next level as reachable. Otherwise the marker, when present, is
            // dimmed to half grey at 0.6 alpha.
            GameObject.Find("NextLevelIndexSprite").GetComponent<SpriteRenderer>().color = Color.white;
        }
        else
        {
            GameObject nextLevel = GameObject.Find("NextLevelIndexSprite");
            if (nextLevel) {
                nextLevel.GetComponent<SpriteRenderer>().color = new Color(0.5f, 0.5f, 0.5f, 0.6f);
            }
            
        }
    }
	
	// Update is called once per frame
	void Update () {
        // Awake loads no UI without a GlobalGameManager, so there is nothing to set.
        if (!energy)
            return;
        //Set energy, coins, weight in UI screen
        energy.maxValue = GlobalGameManager.instance.playerMaxEnergy;
        // Current values come from the live PlayerController, while the maxima come from
        // GlobalGameManager.
        energy.value = playerController.playerEnergy;

        weight.maxValue = GlobalGameManager.instance.playerInventorySize;
        weight.value = playerController.currentCapacity;

        money.text = GlobalGameManager.instance.playerCoin.ToString();
    }

    public void SaveLevelState() {
        SaveGridMap();
    }

    public void SaveGridMap() {
        //Which level are you currrently at?
        int currentScene = SceneManager.GetActiveScene().buildIndex;

        //Reload the saved version according to current level
        if (currentScene == 2)
        {
            // Uses the same mapping as Awake: build index 2 to 6 becomes level 1 to 5, and other
            // scenes reload nothing.
            GlobalGameManager.instance.ReloadGameObjects(1);
        }
        else if (currentScene == 3)
        {
            GlobalGameManager.instance.ReloadGameObjects(2);
        }else if(currentScene == 4)
        {
            GlobalGameManager.instance.ReloadGameObjects(3);
        }
        else if (currentScene == 5)
        {
            GlobalGameManager.instance.ReloadGameObjects(4);
        }
        else if (currentScene == 6)
        {
            GlobalGameManager.instance.ReloadGameObjects(5);
        }
    }
    public void BackToMainMenu() {
        GlobalGameManager.instance.backToMainMenu();
    }
}

using UnityEngine;

/// <summary>
/// The level's player. GameManager shows its energy and the weight it carries.
/// </summary>
public class PlayerController : MonoBehaviour {
    public int playerEnergy;
    public int currentCapacity;

    // Use this for initialization
    void Start () {
        playerEnergy = GlobalGameManager.instance.playerCurrentEnergy;
        currentCapacity = GlobalGameManager.instance.playerCurrentInventory;
    }
}

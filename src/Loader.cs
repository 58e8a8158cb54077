/*
 * Spawns the assigned GlobalGameManager prefab when no instance exists yet.
 */
using UnityEngine;

public class Loader : MonoBehaviour
{
    public GlobalGameManager global;

    private void Awake()
    {
        if(!GlobalGameManager.instance)
        {
            Instantiate(global);
        }
    }
}

/*
 * Keeps a descending top-scores table in a CustomAsset, five entries by default, and saves it
 * whenever it changes.
 */
using UnityEngine;

public class LocalTopScores : CustomAsset <LocalTopScores> {
    public int[] list;
    int last;
    public override void OnEnable () {
        if(list == null)
            Size (5);
        base.OnEnable ();
        last = list.Length - 1;
    }
    public void Size (int size) {
        if(list == null || list.Length != size)
            list = new int[size];
        last = size - 1;
    }
    public void Clear () {
        list = new int[list.Length];
        Save ();
    }
    public void Display (GameObject[] gameObjects) {
        int k;
        // gameObjects needs at least last+1 entries, each with a TextMesh.
        for (k=0; k <= last; k++) {
            gameObjects[k].GetComponent <TextMesh>().text = list[k].ToString ();
        }
    }
    public bool UpdateWith(int score) {
        // A score enters only if it beats the lowest entry and is not already listed. It replaces
        // that entry, then sorting and reversing restore descending order: [90,70,50,30,10] with
        // 60 becomes [90,70,60,50,30].
        if(score > list[last] && System.Array.IndexOf (list, score) == -1) {
            list[last] = score;
            System.Array.Sort(list);
            System.Array.Reverse(list);
            Save ();
            return true;
        }
        return false;
    }
}

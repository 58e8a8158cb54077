using UnityEngine;

/// <summary>
/// One shared instance of T, whose public fields Save stores and OnEnable reads back, so they
/// outlive the instance.
/// </summary>
public class CustomAsset <T> : ScriptableObject where T : CustomAsset <T> {
    static T asset;

    public static T Asset () {
        if(!asset)
            asset = CreateInstance <T> ();
        return asset;
    }
    public virtual void OnEnable () {
        string json = PlayerPrefs.GetString (typeof (T).Name);
        if(json.Length > 0)
            JsonUtility.FromJsonOverwrite (json, this);
    }
    public void Save () {
        PlayerPrefs.SetString (typeof (T).Name, JsonUtility.ToJson (this));
    }
}

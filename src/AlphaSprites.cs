using UnityEngine;

public class AlphaSprites : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// A Vector2 converts with z = 0, so the z scale becomes 0.
	/// </summary>
	public void SetScaleToUnit (Vector2 scale)
    {
        transform.localScale = scale;
    }
}

/*
 * Describes one grid tile: its ground type, bonus and fog level, plus the sprites for each.
 * UpdateType, run from Start, fills the child SpriteRenderers from those enums and sets the fog
 * alpha. It also sets isWalkable, which only Clear tiles get. GameManager collects these tiles by
 * position into its grid.
 */
using UnityEngine;

public class GroundController : MonoBehaviour {
    public enum GroundType
    {
        Clear, Ground1, Ground2, Ground3, Wall
    }

    public enum BonusType
    {
        NoBonus, Bonus1, Bonus2, Bonus3, key
    }

    /// <summary>
    /// In UpdateType the percentage becomes the alpha of the fog overlay: Per0 gives alpha 0 and
    /// Per100 gives 1.
    /// </summary>
    public enum NonVisibilityType
    {
        Per0, Per25, Per50, Per75, Per100
    }

    public GroundType currentGroundType = GroundType.Ground1;
    public BonusType currentBonusType;
    public NonVisibilityType currentNonVisibilityType;

    public float posX;
    public float posY;

    //List of Sprites for every type Ground
    public Sprite ground1;
    public Sprite ground2;
    public Sprite ground3;
    public Sprite wall;

    //Sprites for every Bonus
    public Sprite bouns1;
    public Sprite bonus2;
    public Sprite bonus3;
    public Sprite key;

    /// <summary>
    /// Recomputed by UpdateType, so a value set in the Inspector is overwritten on Start.
    /// </summary>
    public bool isWalkable = false;

    //For coping the element from grid map to grid info
    public GroundController (GroundController gc) {
        // Copies each field of gc and shares its Sprite references rather than duplicating them.
        this.currentGroundType = gc.currentGroundType;
        this.currentBonusType = gc.currentBonusType;
        this.currentNonVisibilityType = gc.currentNonVisibilityType;

        this.posX = gc.posX;
        this.posY = gc.posY;

        this.ground1 = gc.ground1;
        this.ground2 = gc.ground2;
        this.ground3 = gc.ground3;
        this.wall = gc.wall;
        this.bouns1 = gc.bouns1;
        this.bonus2 = gc.bonus2;
        this.bonus3 = gc.bonus3;
        this.key = gc.key;
        this.isWalkable = gc.isWalkable;
    }

    // Use this for initialization
    void Start () {
        //Set ground's sprite and bonus according to ground type
        UpdateType();
    }
	
	// Update is called once per frame
	void Update () {
	}

    /// <summary>
    /// Editor-only outline of the one-unit cell centred on the tile, drawn as four green edges at
    /// plus and minus 0.5.
    /// </summary>
    void OnDrawGizmos() {
        //Draw a box around every grid
        Gizmos.color = Color.green;
        Gizmos.DrawLine(new Vector2(this.transform.position.x - 0.5f, this.transform.position.y + 0.5f), new Vector2(this.transform.position.x + 0.5f, this.transform.position.y + 0.5f));
        Gizmos.DrawLine(new Vector2(this.transform.position.x - 0.5f, this.transform.position.y - 0.5f), new Vector2(this.transform.position.x + 0.5f, this.transform.position.y - 0.5f));
        Gizmos.DrawLine(new Vector2(this.transform.position.x - 0.5f, this.transform.position.y - 0.5f), new Vector2(this.transform.position.x - 0.5f, this.transform.position.y + 0.5f));
        Gizmos.DrawLine(new Vector2(this.transform.position.x + 0.5f, this.transform.position.y - 0.5f), new Vector2(this.transform.position.x + 0.5f, this.transform.position.y + 0.5f));
    }

    public void UpdateType() {
        // Relies on renderer order: 0 is the fog overlay, 1 the ground and 2 the bonus.
        // GetComponentsInChildren lists this object's own renderer first if it has one. Fewer than
        // three renderers makes the indexing throw.
        SpriteRenderer[] components = this.GetComponentsInChildren<SpriteRenderer>();
        // Only Clear is walkable; every other ground type, Wall included, blocks movement.
        if (this.currentGroundType == GroundType.Clear) {
            components[1].sprite = null;
            isWalkable = true;
        } else if (this.currentGroundType == GroundType.Ground1) {
            components[1].sprite = ground1;
            isWalkable = false;
        } else if (this.currentGroundType == GroundType.Ground2) {
            components[1].sprite = ground2;
            isWalkable = false;
        } else if (this.currentGroundType == GroundType.Ground3) {
            components[1].sprite = ground3;
            isWalkable = false;
        }else if(this.currentGroundType == GroundType.Wall)
        {
            components[1].sprite = wall;
            isWalkable = false;
        }

        // A null sprite hides the bonus layer when the tile has no bonus.
        if (this.currentBonusType == BonusType.NoBonus) {
            components[2].sprite = null;
        }else if(this.currentBonusType == BonusType.Bonus1) {
            components[2].sprite = bouns1;
        } else if (this.currentBonusType == BonusType.Bonus2) {
            components[2].sprite = bonus2;
        } else if(this.currentBonusType == BonusType.Bonus3) {
            components[2].sprite = bonus3;
        }else if(this.currentBonusType == BonusType.key) {
            components[2].sprite = key;
        }

        // A higher percentage gives a more opaque white overlay; for example, Per75 gives alpha
        // 0.75.
        if (this.currentNonVisibilityType == NonVisibilityType.Per0) {
            components[0].color = new Color(1, 1, 1, 0);
        } else if (this.currentNonVisibilityType == NonVisibilityType.Per25) {
            components[0].color = new Color(1, 1, 1, 0.25f);
        } else if (this.currentNonVisibilityType == NonVisibilityType.Per50) {
            components[0].color = new Color(1, 1, 1, 0.5f);
        } else if (this.currentNonVisibilityType == NonVisibilityType.Per75) {
            components[0].color = new Color(1, 1, 1, 0.75f);
        } else if (this.currentNonVisibilityType == NonVisibilityType.Per100) {
            components[0].color = new Color(1, 1, 1, 1);
        }
    }
}

/*
 * Moves a player sprite one unit at a time left or right along a horizontal row, driven by held
 * on-screen buttons, and a down press at certain x positions starts an action. Button handlers
 * only set pressed flags. Update turns those flags into at most one step request per frame, then
 * slides the transform toward playerNextPosition and plays movement audio while it travels. A new
 * sideways step is accepted only while isPlayerMoving is false, so holding a button walks in
 * whole-unit steps. Sprites follow the level read from GlobalGameManager in UpdatePlayerState.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class HomePlayerController : MonoBehaviour
{
    /// <summary>
    /// Selects which of the three sprite sets the movement methods use.
    /// </summary>
    public enum PlayerLevel
    {
        Level1,
        Level2,
        Level3,
    }

    public PlayerLevel currentPlayerLevel;
    public Sprite playerRightLevel1;
    public Sprite playerLeftLevel1;
    public Sprite playerFrontLevel1;

    public Sprite playerRightLevel2;
    public Sprite playerLeftLevel2;
    public Sprite playerFrontLevel2;

    public Sprite playerRightLevel3;
    public Sprite playerLeftLevel3;
    public Sprite playerFrontLevel3;

    /// <summary>
    /// True from the moment a step target is set until Update sees the transform exactly on that
    /// target; while true, MoveLeft and MoveRight ignore further presses.
    /// </summary>
    public bool isPlayerMoving;

    private bool isRightPressed = false;
    private bool isLeftPressed = false;
    private bool isDownPressed = false;

    /// <summary>
    /// Target of the current step: one unit from where the step began on x, with y unchanged.
    /// </summary>
    private Vector2 playerNextPosition;

    private Button downButton;
    private CanvasGroup storeCanvasGroup;
    private AudioSource movementAudio;

    private void Start()
    {
        movementAudio = this.GetComponent<AudioSource>();

        downButton = GameObject.Find("Down").GetComponent<Button>();
        storeCanvasGroup = GameObject.Find("StoreUI").GetComponent<CanvasGroup>();

        // The level is set before any move so the first sprite swap picks the right set; volume
        // starts at zero because audio only plays during a step.
        UpdatePlayerState();
        movementAudio.volume = 0;

        downButton.interactable = true;

        isPlayerMoving = false;
        // Starting with the target at the current position means Update sees no pending step on
        // the first frame.
        playerNextPosition = this.transform.position;
    }

    // Update is called once per frame
    private void Update()
    {
        // Each direction acts only when its button is held alone, so two buttons held together
        // cancel out and nothing moves.
        if(isRightPressed && !isLeftPressed && !isDownPressed)
        {
            MoveRight();
        }

        if (isLeftPressed && !isRightPressed && !isDownPressed)
        {
            MoveLeft();
        }

        if (isDownPressed && !isRightPressed && !isLeftPressed)
        {
            MoveDown();
        }

        // The down button is enabled only when the player stands exactly on one of the four x
        // positions MoveDown handles; a mid-step position such as 2.4 disables it.
        if(this.transform.position.x == -6 || this.transform.position.x == 0 ||
            this.transform.position.x == 3 || this.transform.position.x == 6)
        {
            downButton.interactable = true;
        }
        else
        {
            downButton.interactable = false;
        }

        // MoveTowards advances 2 units per second, so a one-unit step takes about half a second;
        // it lands exactly on the target once within reach, which lets the equality check below
        // end the step.
        if (isPlayerMoving && (this.transform.position.x != playerNextPosition.x || this.transform.position.y != playerNextPosition.y))
        {
            movementAudio.volume = 1;

            this.transform.position = Vector2.MoveTowards(this.transform.position, 
            playerNextPosition, Time.deltaTime * 2);
        }
        else
        {
            if (this.transform.position.x == playerNextPosition.x && this.transform.position.y == playerNextPosition.y)
            {
                movementAudio.volume = 0;
                isPlayerMoving = false;
            }
        }
    }

    public void MoveLeft()
    {
        if (!isPlayerMoving)
        {
            if (currentPlayerLevel == PlayerLevel.Level1)
            {
                this.GetComponent<SpriteRenderer>().sprite = playerLeftLevel1;
            }
            else if (currentPlayerLevel == PlayerLevel.Level2)
            {
                this.GetComponent<SpriteRenderer>().sprite = playerLeftLevel2;
            }
            else if (currentPlayerLevel == PlayerLevel.Level3)
            {
                this.GetComponent<SpriteRenderer>().sprite = playerLeftLevel3;
            }

            // Check if the next move will be valid
            if (this.transform.position.x - 1 >= -7)
            {
                playerNextPosition = new Vector2(this.transform.position.x - 1, this.transform.position.y);
                isPlayerMoving = true;
            }
        }
    }

    public void MoveRight()
    {
        if (!isPlayerMoving)
        {
            if (currentPlayerLevel == PlayerLevel.Level1)
            {
                this.GetComponent<SpriteRenderer>().sprite = playerRightLevel1;
            }
            else if (currentPlayerLevel == PlayerLevel.Level2)
            {
                this.GetComponent<SpriteRenderer>().sprite = playerRightLevel2;
            }
            else if (currentPlayerLevel == PlayerLevel.Level3)
            {
                this.GetComponent<SpriteRenderer>().sprite = playerRightLevel3;
            }

            // Check if the next move will be valid
            if (this.transform.position.x + 1 <= 7)
            {
                playerNextPosition = new Vector2(this.transform.position.x + 1, this.transform.position.y);
                isPlayerMoving = true;
            }
        }
    }

    public void MoveDown()
    {
        // Unlike sideways moves, this does not check isPlayerMoving; Update calls it only while
        // down is held alone, and it acts only on exact x values.
        if (currentPlayerLevel == PlayerLevel.Level1)
        {
            this.GetComponent<SpriteRenderer>().sprite = playerFrontLevel1;
        }
        else if (currentPlayerLevel == PlayerLevel.Level2)
        {
            this.GetComponent<SpriteRenderer>().sprite = playerFrontLevel2;
        }
        else if (currentPlayerLevel == PlayerLevel.Level3)
        {
            this.GetComponent<SpriteRenderer>().sprite = playerFrontLevel3;
        }

        float currentPosition = this.transform.position.x;
        HomeManager currentHomeScript = GameObject.Find("HomeManager").GetComponent<HomeManager>();

        // Any other x, such as 1 or 7, only turns the sprite to face front.
        if (currentPosition == 0) // Dig OPtion
        {
            currentHomeScript.startDigging();
        }
        else if (currentPosition == -6) // Hotel Option
        {
            currentHomeScript.Hotel();
        }
        else if (currentPosition == 3) // Coinhouse
        {
            currentHomeScript.CoinHouse();
        }
        else if (currentPosition == 6) // Store
        {
            // Opening the store sets all three canvas group properties together, so it becomes
            // visible, clickable and able to catch pointer input.
            storeCanvasGroup.alpha = 1;
            storeCanvasGroup.interactable = true;
            storeCanvasGroup.blocksRaycasts = true;
        }
    }

    public void UpdatePlayerState()
    {
        // A level outside 1 to 3 leaves currentPlayerLevel at its previous value.
        if (GlobalGameManager.instance.playerCurrentLevel == 1)
        {
            currentPlayerLevel = PlayerLevel.Level1;
        }
        else if (GlobalGameManager.instance.playerCurrentLevel == 2)
        {
            currentPlayerLevel = PlayerLevel.Level2;
        }
        else if (GlobalGameManager.instance.playerCurrentLevel == 3)
        {
            currentPlayerLevel = PlayerLevel.Level3;
        }
    }

    /// <summary>
    /// The six button handlers only record held state. Update reads it each frame, so releasing a
    /// button stops new steps but lets the current one finish.
    /// </summary>
    public void OnRightButtonDown()
    {
        isRightPressed = true;
    }

    public void OnRightButtonUp()
    {
        isRightPressed = false;
    }

    public void OnLeftButtonDown()
    {
        isLeftPressed = true;
    }

    public void OnLeftButtonUp()
    {
        isLeftPressed = false;
    }

    public void OnDownButtonDown()
    {
        isDownPressed = true;
    }

    public void OnDownButtonUp()
    {
        isDownPressed = false;
    }
}

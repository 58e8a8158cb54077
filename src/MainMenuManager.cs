/*
 * Handles main menu buttons: each plays a click sound, and the actions either start the game scene
 * or flip the shared music setting in GlobalGameManager.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MainMenuManager : MonoBehaviour
{
    AudioSource buttonChirp;

    // Start is called before the first frame update
    private void Start()
    {
        buttonChirp = this.GetComponent<AudioSource>();
        Toggle soundToggle = GameObject.Find("Sound").GetComponent<Toggle>();

        // When the toggle disagrees with the stored setting, the toggle is set to match it, and
        // ChangeSound then flips PlayMusic and plays the click.
        if (soundToggle.isOn != GlobalGameManager.instance.PlayMusic)
        {
            soundToggle.isOn = GlobalGameManager.instance.PlayMusic;
            ChangeSound();
        }
    }

    // Update is called once per frame
    private void Update()
    {

    }

    public void PlayTheGame()
    {
        buttonChirp.Play();
        // InGame is set before loading so the flag is already true when Level0 starts.
        GlobalGameManager.instance.InGame = true;
        SceneManager.LoadScene("Level0");
    }

    public void ChangeSound()
    {
        buttonChirp.Play();
        GlobalGameManager.instance.PlayMusic = !GlobalGameManager.instance.PlayMusic;
    }

    public void RemoveAd()
    {
        buttonChirp.Play();
    }
}

/*
 * Drives a modal message canvas. Show or Activate fills in the text and buttons and enables the
 * canvas. The Wait coroutine then polls each frame until PressButton records a button's name, and
 * hides the canvas when it does. That name stays readable through action.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Dialog : MonoBehaviour
{
    public Text message;
    public Button[] buttons;
    string buttonPressed;
    Canvas canvas;
    

    public void Start () {
        canvas = gameObject.GetComponent<Canvas>();
        message.text = string.Empty;
        foreach(Button button in buttons)
            button.GetComponentInChildren<Text>().text = string.Empty;
    }

    public void Buttons(params string[] buttonTexts) {
        for (int i = 0; i < buttonTexts.Length; i++) {
            if(i < buttons.Length) {
                // A button is shown only when its text is non-null and non-empty. Entries beyond
                // buttons.Length are ignored, and buttons with no entry keep their previous state.
                buttons[i].gameObject.SetActive(buttonTexts[i] != null && buttonTexts[i].Length > 0);
                if(buttons[i].enabled)
                    buttons[i].GetComponentInChildren<Text>().text = buttonTexts[i];
            }
        }
    }
    public void PressButton(Button button) {
        buttonPressed = button.name;
    }

    public void Show(string text, params string[] buttonTexts) {
        Buttons(buttonTexts);
        // Cleared after the buttons are set, so a press left over from an earlier dialog cannot
        // end Wait at once.
        buttonPressed = null;
        message.text = text;
        canvas.enabled = true;
    }
    public IEnumerator Activate (string text, params string[] buttonTexts) {
        Show(text, buttonTexts);
        return Wait();
    }

    public void Hide () {
        canvas.enabled = false;
    }
    public IEnumerator Wait () {
        while(buttonPressed == null)
            yield return null;
        Hide ();
    }
    public string action {
        get { return buttonPressed; }
    }
}

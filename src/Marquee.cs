/*
 * Scrolls one line of UI text leftward through its own RectTransform as viewport. Show runs
 * displaying, which first waits for Hide to finish any current message. It then sizes the text and
 * steps a Scroller at a speed derived from charactersPerSecond for repeats+1 passes. The shared
 * repeat counter links these parts: it is nonzero while scrolling, and Hide sets it to 1 so the
 * current pass is the last.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;


public class Marquee : MonoBehaviour
{
    public int charactersPerSecond = 20;
    public int repeats = 1;

    Scroller scroller;
    int repeat;
    Text content;

    public void Start () {
        RectTransform viewport = GetComponent<RectTransform> ();
        content = GetComponentInChildren <Text> ();
        scroller = new Scroller (viewport, content.rectTransform);
        scroller.step.x = -1;
        scroller.step.y = 0;
    }

    IEnumerator displaying (string text) {
        yield return Hide();              // waits until any current message has finished
        if (text.Length == 0)
            yield break;                  // an empty message has nothing to scroll
        // One initial pass plus repeats. Showing reports true until this counts down to 0.
        repeat = repeats + 1;
        content.text = text;
        yield return null;   // waits for UI to work out size
        // Caps best-fit sizing at the size just chosen, then sets the rect's width to the text's
        // preferred width.
        content.resizeTextMaxSize = content.cachedTextGenerator.fontSizeUsedForBestFit;
        content.rectTransform.SetSizeWithCurrentAnchors (RectTransform.Axis.Horizontal, content.preferredWidth);

        scroller.Reset ();
        Vector3[] corners = new Vector3[4];
        content.rectTransform.GetWorldCorners(corners);
        float pixelsWide = corners[2].x - corners[0].x;
        // Speed comes from the average glyph width: 400 units wide over 20 characters is 20 per
        // character, so 20 characters per second gives 400 units per second.
        float pixelsPerCharacter = pixelsWide / text.Length;
        float pixelsPerSecond = charactersPerSecond * pixelsPerCharacter;
        // The inner loop runs one pass until Step reports the text has left the viewport; the
        // outer loop counts the passes down.
        do {
            do {
                yield return null;
            } while (scroller.Step (pixelsPerSecond * Time.deltaTime));
        } while (--repeat != 0);
    }
    public Coroutine Show (string text) {
        return StartCoroutine (displaying (text));
    }
    public bool Showing () {
        return repeat != 0;
    }
    public IEnumerator Hide () {
        if(repeat != 0) {
            // Polls every half second until displaying brings repeat to 0.
            repeat = 1;     // expedites any scrolling occurring now
            WaitForSeconds delay = new WaitForSeconds (0.5f);
            while (repeat != 0)
                yield return delay;
        }
    }
}

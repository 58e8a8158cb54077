using UnityEngine;


public class Scroller {
    /**
        Viewport width or height should be a multiple of step
        Content width or height should be (width of viewport + multiple of step)
        Content should be centred horizontally or vertically and step should be
        perpendicular to anchors (ie [0,1] y swing of both for a horizontal step

        Content pivot should top left
        */
    public Vector2 step = new Vector2(0f, 0f);
    public RectTransform viewport;
    public RectTransform content;

    public Scroller () {
    }
    public Scroller (RectTransform viewport, RectTransform content) {
        this.viewport = viewport;
        this.content = content;

        // Reset always returns to this position. The viewport's world rectangle is taken only once
        // here, so later moves of the viewport are not seen.
        startPosition = content.position;
        viewportRect = getWorldRect (viewport);
        Reset ();
    }
    Vector3 startPosition;
    /// <summary>
    /// Stays true until the content first overlaps the viewport. This way content that starts
    /// outside does not count as finished.
    /// </summary>
    bool approaching;
    Rect viewportRect;
    Rect getWorldRect (RectTransform transform) {
        Vector3[] corners = new Vector3[4];
        transform.GetWorldCorners (corners);
        return new Rect (corners[0].x, corners[0].y, corners[2].x-corners[0].x, corners[2].y-corners[0].y);
    }
    public void Reset () {
        content.position = startPosition;
        approaching = true;
    }
    /// <summary>
    /// Moves content by step * scale. Returns false only once the content has overlapped the
    /// viewport and then left it. It resets to the start at that point, so the next call begins a
    /// new pass.
    /// </summary>
    public bool Step (float scale) {
        Vector3 result = content.position;
        result.x += step.x * scale;
        result.y += step.y * scale;
        content.position = result;

        Rect contentRect = getWorldRect (content);
        if(viewportRect.Overlaps (contentRect))
            approaching = false;
        else if(!approaching) {
            Reset ();
            return false;
        }
        return true;
    }
}

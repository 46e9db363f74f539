/*
 * Defines touch rectangles in startResolution coordinates, scales them to the real screen when
 * added and feeds each rect's callback an offset from its center. The four protected lists are
 * parallel, one entry per AddRect call at the same index. Each frame with touches, every rect
 * takes the touch nearest its center and fires only when that touch lies inside it, and
 * OnRenderObject draws the rects with their tracked points.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class InputRect : MonoBehaviour {
    public class KeyCodeInputRect
    {
        public KeyCode up;
        public KeyCode down;
        public KeyCode right;
        public KeyCode left;

        /// <summary>
        /// Takes codes in the order up, down, right, left; fewer than four throws and extras are
        /// ignored.
        /// </summary>
        public KeyCodeInputRect(params KeyCode[] codes)
        {
            up = codes[0];
            down = codes[1];
            right = codes[2];
            left = codes[3];
        }

        public KeyCodeInputRect(KeyCode iUp, KeyCode iDown, KeyCode iRight, KeyCode iLeft) { up = iUp; down = iDown; right = iRight; left = iLeft; }
    }

    public Vector2 startResolution = new Vector2(1024, 768);

    protected List<Rect> inputRects = new List<Rect>();
    protected List<Vector2> inputPosition = new List<Vector2>();
    protected List<KeyCodeInputRect> inputKeyCodes = new List<KeyCodeInputRect>();
    protected List<Action<Vector2>> callbacks = new List<Action<Vector2>>();

    /// <summary>
    /// Scales the caller's rect in place through ref, so the caller sees screen coordinates
    /// afterwards.
    /// </summary>
    public virtual void AddRect(ref Rect rect, Action<Vector2> callback)
    {
        this.AddRect(ref rect, callback, null);
    }

    public virtual void AddRect(ref Rect rect, Action<Vector2> callback, KeyCodeInputRect keyCodes)
    {
        // E.g. x 512 at a start width of 1024 becomes 1024 on a 2048-wide screen.
        rect.x = rect.x * Screen.width / startResolution.x;
        rect.y = rect.y * Screen.height / startResolution.y;
        rect.width = rect.width * Screen.width / startResolution.x;
        rect.height = rect.height * Screen.height / startResolution.y;
        inputKeyCodes.Add(keyCodes);
        inputRects.Add(rect);
        inputPosition.Add(rect.center);
        callbacks.Add(callback);
    }

    protected virtual void InputInRect(Rect rect, Vector2 inputPos, Action<Vector2> callback)
    {
        if (rect.Contains(inputPos))
        {
            // Each axis is scaled to [-1, 1] by the half extent: center x 100, width 200 and touch
            // x 150 give 0.5.
            callback(Vector2.right * ((inputPos.x - rect.center.x) / (rect.width / 2)) +
              Vector2.up * ((inputPos.y - rect.center.y) / (rect.height / 2)));
        }
    }

    private Vector2 InputKeyword(Rect rect, KeyCodeInputRect keyCodes)
    {
        // Starts at the center; up and left move the point to 0.1 inside the top and right edges,
        // down and right onto the bottom and left edges.
        Vector2 result = rect.center;
        if (Input.GetKey(keyCodes.up))
        {
            result.y += rect.height / 2 - 0.1f;//Offset to ceil
        }

        if (Input.GetKey(keyCodes.down))
        {
            result.y -= rect.height / 2;
        }

        if (Input.GetKey(keyCodes.right))
        {
            result.x -= rect.width / 2;
        }

        if (Input.GetKey(keyCodes.left))
        {
            result.x += rect.width / 2 - 0.1f;//Offset to ceil
        }

        return result;
    }
    protected virtual void Update()
    {
        for (int i = 0; i < inputRects.Count; i++)
        {
            if (Input.touchCount > 0)
            {
                // Tracked positions only change while at least one touch is down.
                inputPosition[i] = GetNearestTouchIndex(inputRects[i].center);
                InputInRect(inputRects[i], inputPosition[i], callbacks[i]);
            }
        }
    }

    protected Vector2 GetNearestTouchIndex(Vector2 rectPos)
    {
        // Gives (-1, -1) when there are no touches; on equal distances the earlier touch wins.
        Vector2 result = Vector3.one * -1;
        float distance = float.MaxValue;

        for (int i = 0; i < Input.touchCount; i++)
        {
            float newDistance = Vector2.Distance(rectPos, Input.GetTouch(i).position);
            if (distance > newDistance)
            {
                result = Input.touches[i].position;
                distance = newDistance;
            }

        }
        Debug.Log("Result: " + result);
        return result;
    }

    protected virtual void DrawRect(Color color, Rect rect, Vector2 inputPos)
    {
        Drawing.WireScreenRect(color, rect, Camera.main);
        // The disc sits 0.1 units in front of the camera at the input point, with a radius scaled
        // by screen width.
        Drawing.WireDisc(Camera.main.ScreenPointToRay(inputPos).GetPoint(0.1f), -Camera.main.transform.forward, 0.005f * Screen.width / startResolution.x, Color.green);
    }

    void OnRenderObject()
    {
        for (int i = 0; i < inputRects.Count; i++)
        {
            DrawRect(Color.white, inputRects[i], inputPosition[i]);
        }
    }

    void OnDestroy()
    {
        this.inputPosition.Clear();
        this.callbacks.Clear();
    }
}

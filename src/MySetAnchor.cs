/*
 * Pins the object to a point on the screen edge or centre by converting a viewport point to a
 * world point 10 units in front of the main camera. It runs on Start and, because of
 * ExecuteInEditMode, also in the editor. Pressing R applies it again, for example after the screen
 * size changes.
 */
using UnityEngine;

[ExecuteInEditMode]
public class MySetAnchor : MonoBehaviour
{
    public MyAnchorPoint _MyAnchorPoint;

    // Use this for initialization
    void Start()
    {
        SetAnchorMethod();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.R))
            SetAnchorMethod();
    }

    void SetAnchorMethod()
    {
        if (_MyAnchorPoint == MyAnchorPoint.LeftBottom)
        {
            // Viewport coordinates run from (0,0) at the bottom-left to (1,1) at the top-right, so
            // LeftBottom maps to (0,0) and CenterRight to (1,0.5).
            transform.position= Camera.main.ViewportToWorldPoint(new Vector3(0, 0, 10));
        }
        else if (_MyAnchorPoint == MyAnchorPoint.RightBottom)
        {
            transform.position = Camera.main.ViewportToWorldPoint(new Vector3(1, 0, 10));
        }
        else if (_MyAnchorPoint == MyAnchorPoint.TopLeft)
        {
            transform.position = Camera.main.ViewportToWorldPoint(new Vector3(0, 1, 10));
        }
        else if (_MyAnchorPoint == MyAnchorPoint.TopRight)
        {
            transform.position = Camera.main.ViewportToWorldPoint(new Vector3(1, 1, 10));
        }
        else if (_MyAnchorPoint == MyAnchorPoint.CenterBottom)
        {
            transform.position = Camera.main.ViewportToWorldPoint(new Vector3(0.5f, 0, 10));
        }
        else if (_MyAnchorPoint == MyAnchorPoint.CenterTop)
        {
            transform.position = Camera.main.ViewportToWorldPoint(new Vector3(0.5f, 1, 10));
        }
        else if (_MyAnchorPoint == MyAnchorPoint.CenterLeft)
        {
            transform.position = Camera.main.ViewportToWorldPoint(new Vector3(0, 0.5f, 10));
        }
        else if (_MyAnchorPoint == MyAnchorPoint.CenterRight)
        {
            transform.position = Camera.main.ViewportToWorldPoint(new Vector3(1,0.5f, 10));
        }
        else if (_MyAnchorPoint == MyAnchorPoint.Center)
        {
            transform.position = Camera.main.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, 10));
        }
    }


    /// <summary>
    /// Unity stores enum fields by their integer value, so reordering these members changes which
    /// anchor existing objects use.
    /// </summary>
    public enum MyAnchorPoint
    {
        LeftBottom, RightBottom, TopLeft, TopRight, CenterBottom, CenterTop, CenterLeft, CenterRight, Center
    }
}

using UnityEngine;


// This Scripts resizes the image width according to the screen width,so it will 100% fit the camera view accross the width,
// but may exceed on the height
[ExecuteInEditMode]
public class ScaleWidthToScreenWidth : MonoBehaviour
{
    SpriteRenderer sr;
    public float diff;

    // Use this for initialization
    void Start()
    {
        Resize();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.R))
        Resize();
    }

    void Resize()
    {
        sr = GetComponent<SpriteRenderer>();
        if (sr == null)
            return;

        // Resetting first makes bounds and scale start from 1 each time, so pressing R again does
        // not compound the scale.
        transform.localScale = new Vector3(1, 1, 1);

        float width = sr.sprite.bounds.size.x;

		float worldHeight=Camera.main.orthographicSize*2f;
        // Example: size 5 gives a world height of 10; at 1920x1080 the width is 10/1080*1920,
        // about 17.8 units.
        float worldWidth = worldHeight / Screen.height*Screen.width;

        Vector3 theScale = transform.localScale;
        theScale.x = worldWidth / width;
		MyConstants.RESIZE_DIFF=1-theScale.x;
		print(MyConstants.RESIZE_DIFF);
        // Height uses the width factor to keep the aspect ratio, so the sprite may spill over the
        // top or bottom edge.
        transform.localScale = new Vector3(theScale.x,theScale.x,0);
    }
}

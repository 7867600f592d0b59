/*
 * Each frame, eases the object toward the origin of the camera ray through the pointer, keeping it
 * within maxDistance of where it started; with speed 5 at 60 fps it closes about 8% of the gap per
 * frame.
 */
using UnityEngine;

public class LookAtMouse : MonoBehaviour
{

	public Camera mainCamera;
	private Vector3 _origin;
	public float speed = 5f;
	public float maxDistance = 200;

	// Use this for initialization
	void Start()
	{
		_origin = transform.position;
	}

	// Update is called once per frame
	void Update()
	{

		Vector3 pos = mainCamera.ScreenPointToRay(Input.mousePosition).origin;
		Vector3 moveVector = pos - _origin;
		moveVector = Vector3.ClampMagnitude(moveVector, maxDistance);
		transform.position = Vector3.Lerp(transform.position, (_origin + moveVector), speed * Time.deltaTime);
	}


}

/*
 * Eases its own position toward a settable target each frame. It turns the doll around the doll's
 * own up axis by half a degree per pixel of a horizontal drag, but only a drag whose press hit no
 * collider.
 */
using UnityEngine;

public class RotateGirl : MonoBehaviour {

	public GameObject go_doll;
	private Vector3 startPosition, target;
	private float lastX;
	private bool okrece;

	public Vector3 Target {
		set { target = value; }
	}

	void Awake(){
		startPosition = transform.localPosition;
		target = startPosition;
	}

	public void RestartToStartValue(){
		target = startPosition;
	}

	void Update(){
		transform.localPosition = Vector3.Lerp(transform.localPosition, target, Time.deltaTime * 5.0f);

		if(Input.GetMouseButtonDown(0)){
			//okrecemo samo kad se ne pritisne dugme
			RaycastHit hit;
			// ~(1 << 4) leaves out layer 4, Unity's Ignore Raycast layer.
			okrece = !Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, 500, ~(1 << 4));
			lastX = Input.mousePosition.x;
		}else if(Input.GetMouseButton(0) && okrece){
			go_doll.transform.Rotate(Vector3.up, (lastX - Input.mousePosition.x) * 0.5f);
			lastX = Input.mousePosition.x;
		}
	}
}

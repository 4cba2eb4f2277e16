/*
 * Each frame eases the camera toward the target plus Offset on followed axes, pinning unfollowed
 * axes to 0 and keeping its own z; larger Speed closes the gap faster.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour {
	public Transform Target;
	public float Speed = 1;
	public Vector2 Offset;
	public bool FollowX = true;
	public bool FollowY;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 target = Target.transform.position;
		if (FollowX) {
			target.x += Offset.x;
		} else {
			target.x = 0;
		}
		if (FollowY) {
			target.y += Offset.y;
		} else {
			target.y = 0;
		}
		target.z = this.transform.position.z;
		this.transform.position = Vector3.Lerp (this.transform.position, target, Time.deltaTime * Speed);
	}
}

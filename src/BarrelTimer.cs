/*
 * Shows a countdown above a barrel and raises OnTimerComplete when it runs out; after the first
 * completion bDontStart makes later StartTimer calls do nothing.
 */
using UnityEngine;

public class BarrelTimer : MonoBehaviour {
	public delegate void TimerCompleteDelegate();
	private tk2dTextMesh mesh;
	private bool bHasTarget;
	private Transform target;
	private float Timer;
	private bool bDontStart;
	// Use this for initialization
	public TimerCompleteDelegate OnTimerComplete;
	void Start () {
		mesh = GetComponent<tk2dTextMesh> ();
	}
	
	// Update is called once per frame
	void Update () {
		transform.rotation = Quaternion.identity;
		if (bHasTarget) {
			transform.position = target.position + new Vector3 (0, 50, 0);
			// Whole seconds left, truncated: just after StartTimer this is 3, then 2, then 1, and
			// completion comes once under one second remains, about three seconds in.
			int FinalTime = (int)(Timer - Time.time);
			if(FinalTime < 1){
				TimerComplete();
				return;
			}
			mesh.text = FinalTime.ToString();
		}
	}
	void TimerComplete(){
		if (OnTimerComplete != null) {
			OnTimerComplete.Invoke();
		}
		bDontStart = true;
		bHasTarget = false;
		renderer.enabled = false;
	}
	public void StartTimer(GameObject g){
		if (bDontStart) {
			return;
		}
		target = g.transform;
		transform.position = target.position + new Vector3 (0, 50, 0);
		renderer.enabled = true;
		Timer = Time.time + 4;
		bHasTarget = true;
	}
	public void StopTimer(){
		bHasTarget = false;
		renderer.enabled = false;
	}
}

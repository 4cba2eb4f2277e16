/*
 * Moves the player between barrels: entering a barrel trigger makes the body kinematic, parents it
 * to the barrel, eases it to the centre, scores a point and starts the barrel timer. While seated,
 * GameHandler drives Aiming, CancelFire, StartFireAnim and Fire; Fire releases the body with a
 * force along the aim, while timer expiry drops it instead. Most actions check isKinematic and
 * lerp, so they work only while seated and after the easing ends.
 */
using UnityEngine;

public class Bird : MonoBehaviour {


	private bool lerp = false;
	private float LerpDelta;
	public float MaxForce = 60550;

	public Transform CurrentBarrel;
	public tk2dSprite FireLine;

	bool ControlsEnabled = true;

	public BarrelTimer timer;

	private int PrevBarrelNumber;
	private bool PrevMove;

	public int Barrels;

	private bool bPlay;
	// Use this for initialization
	void Start () {
		timer.OnTimerComplete += TimerComplete;
	}
	private bool immobile;
	private float immobileTime;
	// Update is called once per frame
	void Update () {
		// Ends a SetImmobile pause once its time passes and wakes the body so physics resumes.
		if (immobile && Time.time > immobileTime) {
			rigidbody.isKinematic = false;
			rigidbody.WakeUp();
			immobile = false;
		}
		if (lerp) {
			if(CurrentBarrel != null){
				MoveToBarrel(CurrentBarrel,2);
			}
		}
	}
	void OnTriggerEnter(Collider t){
		if (t.tag == "Barrel") {
			rigidbody.isKinematic = true;
			CurrentBarrel = t.transform;
			this.transform.parent = CurrentBarrel;
			lerp = true;
		
			GameHandler.CurrentGame.AddScore(1);
			CheckAchievements();
			timer.StartTimer(t.gameObject);
			Barrels++;
		}
	}
	void CheckAchievements(){
		bPlay = (GameHandler.CurrentGame.PlayHandler != null);
		if (!bPlay) {
			return;
		}
		Barrel b = CurrentBarrel.GetComponent<Barrel> ();
		if (b.Move) {
			GameHandler.CurrentGame.PlayHandler.UnlockSingleMove();
			if(PrevMove){
				GameHandler.CurrentGame.PlayHandler.UnlockDoubleMove();
			}
		}
		// PrevBarrelNumber and PrevMove come from the barrel last fired from, so skipping one
		// barrel, say 5 to 7, counts as a leap.
		if (b.Number - PrevBarrelNumber >= 2) {
			GameHandler.CurrentGame.PlayHandler.UnlockLeap();
		}
	}
	void TimerComplete(){
		Drop ();
	}
	void Drop(){
		// Acts only while seated and done easing, so an expiry during flight or easing is ignored.
		if (!rigidbody.isKinematic || lerp) {
			return;
		}
		renderer.enabled = true;
		FireLine.renderer.enabled = false;
		this.transform.rotation = Quaternion.identity;
		this.transform.parent = null;
		rigidbody.isKinematic = false;
		GameObject.Find("GameHandler").GetComponent<GameHandler>().HideTapAnim();
	}
	void MoveToBarrel(Transform t,float rate){
		Vector3 v = t.position;
		v.z = 0.1f;
		// LerpDelta grows by deltaTime*rate and each frame lerps from the current position, so at
		// rate 2 the bird settles in about half a second, then is hidden and the delta reset for
		// the next barrel.
		if (LerpDelta < 1) {
			LerpDelta += Time.deltaTime * rate;
			this.transform.position = Vector3.Lerp (this.transform.position, v, LerpDelta);
		} 
		else {
			LerpDelta = 0;
			lerp = false;
			this.renderer.enabled = false;
		}
		
	}	
	public void Aiming(Vector3 point){
		if (!rigidbody.isKinematic|| lerp || !ControlsEnabled) {
			return;
		}
		// Atan2(x,-y) minus 90 turns the direction into a z rotation: (1,0) gives 0, facing right,
		// and (0,1) gives 90, facing up.
		float angle = Mathf.Atan2 (point.x, -point.y) * Mathf.Rad2Deg - 90;
		FireLine.transform.parent = CurrentBarrel;
		CurrentBarrel.transform.rotation =  Quaternion.Euler (new Vector3 (0, 0, angle));
		FireLine.transform.localPosition = new Vector3 (0, 0, 0.1f);
		FireLine.transform.rotation = CurrentBarrel.transform.rotation;
		FireLine.renderer.enabled = true;
	}
	public void CancelFire(){
		if (!rigidbody.isKinematic || lerp || !ControlsEnabled) {
			return;
		}
		FireLine.renderer.enabled = false;
		Transform t = CurrentBarrel.transform;
		Quaternion q = Quaternion.identity;
		FireLine.transform.rotation = q;
		t.rotation = q;
	}
	public bool StartFireAnim(){
		if (transform.parent == null || !rigidbody.isKinematic || lerp) {
			return false;
		}
		tk2dSpriteAnimator anim = CurrentBarrel.GetComponent<tk2dSpriteAnimator> ();
		if (!anim.IsPlaying ("Shoot")) {
			anim.Play ();
		}
		// Stopping the timer keeps it from dropping the bird while the shoot animation plays.
		timer.StopTimer ();
		return true;
	}
	public void Fire(Vector3 point){
		if (!rigidbody.isKinematic || lerp || !ControlsEnabled) {
			return;
		}
		GameObject.Find ("AudioManager").GetComponent<AudioManager> ().PlaySound ("Cannon");
		this.renderer.enabled = true;
		FireLine.renderer.enabled = false;
		Barrel b = CurrentBarrel.GetComponent<Barrel> ();
		PrevMove = b.Move;
		PrevBarrelNumber = b.Number;
		this.transform.rotation = Quaternion.identity;
		this.transform.parent = null;
		rigidbody.isKinematic = false;
		float angle = Mathf.Atan2 (point.x, -point.y) * Mathf.Rad2Deg - 90;
		CurrentBarrel.transform.rotation =  Quaternion.Euler (new Vector3 (0, 0, angle));
		// point arrives normalized from GameHandler, so MaxForce sets the size of the force along
		// it.
		rigidbody.AddForce (point.x*MaxForce, point.y*MaxForce, 0);
	}
	public bool InBarrel(){
		return rigidbody.isKinematic;
	}
	public void SetImmobile(float t){
		immobileTime = Time.time + t;
		rigidbody.isKinematic = true;
		immobile = true;
	}
	public void DisableControls(){
		ControlsEnabled = false;
	}
}

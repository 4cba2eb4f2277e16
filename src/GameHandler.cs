/*
 * Runs a round: Start collects scene barrels, loads settings from a DebugValues object or
 * defaults, creates the first new barrel and places the tap hint. Each frame HandleControls turns
 * touches into aiming and firing, HandleBarrels spawns barrels ahead and destroys those far
 * behind, and falling below y -200 ends the game once. Firing is split in two: release stores the
 * aim and starts the barrel's shoot animation, and OnAnimTrigger calls Bird.Fire when its Shoot
 * event arrives.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameHandler : MonoBehaviour {

	public static GameHandler CurrentGame;

	public GooglePlayHandler PlayHandler;

	public Bird bird;
	public Camera camera;

	public GameObject BarrelPrefab;
	public GameObject BarrelMovePrefab;
	public GameObject ScorePrefab;
	public GameObject Background;
	public GameObject TapAnim;
	AudioManager AudioObject;
	GameObject scoreObject;
	float score;

	public tk2dSprite FireLine;

	public UISprite GameOverMenu;

	bool bGameOver = false;

	bool TapDown = false;
	bool Fired;

	public List<GameObject> Barrels = new List<GameObject> ();

	float MinBarrelDistance = 375;
	float LastBarrelX = 635;
	float NextBarrelX = 635;

	public int Lives = -1;
	public int BarrelNumber = 3;

	Vector3 aim;

	float moveChance = 20;
	bool moveIncrease = true;

	// Use this for initialization
	void Start () {
		GameObject go = GameObject.Find ("AudioManager");
		if (go != null) {
			AudioObject = go.GetComponent<AudioManager>();
		}
		GameObject[] sceneBarrels = GameObject.FindGameObjectsWithTag ("Barrel");
		for (int i = 0; i < sceneBarrels.Length; i++) {
			Barrels.Add(sceneBarrels[i]);
			sceneBarrels[i].GetComponent<tk2dSpriteAnimator>().AnimationEventTriggered += OnAnimTrigger;
		}


		scoreObject = GameObject.Find ("ScoreObject");
		if (scoreObject == null) {
			scoreObject = Instantiate (ScorePrefab, Vector3.zero, Quaternion.identity) as GameObject;
			scoreObject.name = "ScoreObject";
		}
		// Bird reaches this instance through CurrentGame for scoring and achievements, so it must
		// be set before any barrel is entered.
		CurrentGame = this;
		// Settings come before CreateBarrel and SetLives, which use moveChance, moveIncrease and
		// Lives.
		GetDebugValues ();
		StartAudio ();
		CreateBarrel (true);
		scoreObject.GetComponent<ScoreHandler> ().SetLives (Lives);

		go = GameObject.Find ("PlayHandler");
		if (go != null) {
			PlayHandler = go.GetComponent<GooglePlayHandler>();
		}

		SetTutorialPoint ();
	}
	/// <summary>
	/// Needs at least two barrels in the list. The hint goes three quarters of the way from the
	/// left to the right one, then x and z are scaled by 0.8 and y fixed at 390: barrels at x 100
	/// and 500 give x 320.
	/// </summary>
	void SetTutorialPoint(){
		Transform left, right;
		if (Barrels [0].transform.position.x < Barrels [1].transform.position.x) {
			left = Barrels [0].transform;
		} else {
			left = Barrels [1].transform;
		}

		if (Barrels [0].transform.position.x > Barrels [1].transform.position.x) {
			right = Barrels [0].transform;
		} else {
			right = Barrels [1].transform;
		}

		Vector3 v = (right.position - left.position)*0.75f + left.position;
		v.z = -0.1f;
		v *= 0.8f;
		float curAspect = (float)Screen.width/Screen.height;
		v.y = 390;
		Debug.Log (curAspect + " " + v.y);
		TapAnim.transform.position = v;		
	}
	void GetDebugValues(){
		GameObject go = GameObject.Find("DebugValueObject");
		if (go == null) {
			SetDefaultValues();
			return;
		}
		DebugValues values = go.GetComponent<DebugValues> ();
		bird.MaxForce = values.Force;
		Physics.gravity = new Vector3 (0, -values.Gravity, 0);
		bird.rigidbody.drag = values.Drag;
		Camera.main.GetComponent<CameraFollow> ().Speed = values.CameraSpeed;
		Background.renderer.enabled = values.Background;
		moveChance = values.MoveChance;
		moveIncrease = values.MoveIncrease;
		Lives = (int)values.lives;
		if (Lives < 1) {
			Lives = -1;		
		}
	}
	void SetDefaultValues(){
		bird.MaxForce = 60550f;
		Physics.gravity = new Vector3 (0, -1650, 0);
		bird.rigidbody.drag = 0.03f;
		Camera.main.GetComponent<CameraFollow> ().Speed = 2;
		Background.renderer.enabled = true;
		moveChance = 10;
		moveIncrease = true;
		Lives = 0;
	}
	void StartAudio(){
		GameObject go = GameObject.Find ("AudioObject");
		if (go == null) {
			return;		
		}
		AudioSource audio = go.GetComponent<AudioSource> ();
		if (audio.isPlaying) {
			return;
		}
		audio.Play ();
	}
	void Awake(){

	}
	void OnGameOver(){
		AdMobUnityPlugin.ShowAds ();
		if (score < 10 && PlayHandler != null) {
			PlayHandler.IncFails();
		}
		AudioObject.KillMusic ();
		AudioObject.PlaySound ("GameOver");
		scoreObject.GetComponent<ScoreHandler> ().PostScore ();
		bGameOver = true;
		if (PlayHandler != null) {
			PlayHandler.IncrementBarrels ((int)score);
		}
		bird.rigidbody.isKinematic = true;
		bird.DisableControls ();
		GameOverMenu.GetComponent<UITweener>().Play();
	}
	// Update is called once per frame
	void Update () {
		HandleControls ();
		HandleBarrels ();
		// bGameOver keeps OnGameOver to a single call while the bird keeps falling.
		if (bird.transform.position.y < -200) {
			if (bGameOver) {
				return;
			}
			OnGameOver ();
		}
	}
	void HandleControls(){

		Vector3 mousePos = Input.mousePosition;
		// Scales the pointer into a 960 by 640 space: on a 1920 by 1080 screen x halves and y is
		// multiplied by about 0.59.
		mousePos.y *= 640f/Screen.height;
		mousePos.x *= 960f/Screen.width;
		Debug.Log (mousePos);
		// While a shot waits for the Shoot animation event, input is ignored; OnAnimTrigger clears
		// Fired.
		if (Fired) {
			TapDown = false;
			return;
		}
		if (Input.GetMouseButton (0)) {
			if(!TapDown){
				TapDown = true;
			}
		}
		if (TapDown && Input.GetMouseButtonUp (0)) {
			Vector3 final = mousePos + camera.transform.position;
			// Only points more than 100 units right of the bird aim or fire; a release elsewhere,
			// or a failed StartFireAnim, cancels the aim.
			if(final.x > bird.transform.position.x + 100){
				if(bird.StartFireAnim()){
					Vector3 direction = final - bird.transform.position;
					aim = direction.normalized;
					Fired = true;
					HideTapAnim();
					return;
				}
			}
			bird.CancelFire();
			TapDown = false;
		}
		if (TapDown) {
			Vector3 final = mousePos + camera.transform.position;
			if(final.x > bird.transform.position.x + 100){
				Vector3 direction = final - bird.transform.position;
				bird.Aiming(direction.normalized);
			}
			else{
				bird.CancelFire();
			}
		}
		if (Input.GetKeyDown (KeyCode.Escape)) {
			AudioObject.ResetMusic();
			if (PlayHandler != null) {
				PlayHandler.ResetFails();
			}
			Application.LoadLevel(1);
		}
	}
	public void HideTapAnim(){
		TapAnim.SetActive (false);
	}
	void HandleBarrels(){
		if (bird.transform.position.x > LastBarrelX) {
			CreateBarrel();
		}
		float max = bird.transform.position.x;
		// Walks backwards so removing an entry does not skip the next one; barrels over 2000 units
		// behind the bird are destroyed.
		for (int i =Barrels.Count - 1; i >= 0; i--) {
			if(max  > Barrels[i].transform.position.x + 2000){
				Destroy(Barrels[i]);
				Barrels.Remove(Barrels[i]);
			}
		}
	}
	void CreateBarrel(bool _init = false){
		// The next barrel is triggered once the bird passes 10 units before the previous new
		// barrel's x. The new x is that previous x plus 375 plus 50..349, since integer
		// Random.Range excludes its maximum: from 635 it lands in 1060..1359, and y in 200..449.
		LastBarrelX = NextBarrelX - 10;
		float x;
		float y = Random.Range (200, 450);
		x = Random.Range (50, 350) + NextBarrelX + MinBarrelDistance;
		NextBarrelX = x;
		
		
		if (_init) {
			LastBarrelX = 625;
		}

		// Move chance is moveChance plus score/4 when moveIncrease is set, capped at 75. With 20 and
		// score 40, rolls 71..99 pass, about 29%.
		bool move = Random.Range (0, 100) > 100 - Mathf.Clamp(moveChance + (moveIncrease ? score/4 : 0),0,75);
		if (_init) {
			// The first created barrel never moves.
			move = false;
		}

		GameObject go = Instantiate (move ? BarrelMovePrefab : BarrelPrefab, new Vector3 (x, y, -0.5f), Quaternion.identity) as GameObject;
		Barrels.Add (go);
		go.GetComponent<Barrel>().Number = BarrelNumber;
		BarrelNumber++;
		// Swing distance grows with score: 10 points gives 70 units either side, before the
		// 100..550 clamp in Barrel.Init.
		go.GetComponent<Barrel>().Init (50+score*2);
		go.GetComponent<tk2dSpriteAnimator>().AnimationEventTriggered += OnAnimTrigger;
	}
	void OnAnimTrigger(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frame){
		// Any hooked barrel's Shoot event fires the bird with the aim stored on release and
		// reopens input.
		if (clip.name == "Shoot") {
			bird.Fire(aim);
			Fired = false;
			TapDown = false;
		}
	}
	public void AddScore(int s){
		scoreObject.GetComponent<ScoreHandler> ().AddScore (s);
		// The local score drives barrel difficulty and the game-over fail check.
		score += s;
	}
	public void SetDebug(bool b){
		Color c = Color.red;
		if (b) {
			c = Color.green;				
		}
	}
	public void OnReplay(){
		AdMobUnityPlugin.HideAds ();
		AudioObject.PlaySound ("Button");
		AudioObject.ResetMusic ();
		// Reloads the current scene to replay; OnMenu and Escape load scene 1 instead.
		Application.LoadLevel (Application.loadedLevel);
	}
	public void OnMenu(){
		AudioObject.PlaySound ("Button");
		if (PlayHandler != null) {
			PlayHandler.ResetFails ();
		}
		AudioObject.ResetMusic ();	
		Application.LoadLevel (1);
	}
	public void OnTweet(){
		Share.ShareToTwitter ("I'm playing #CannonBird before it's release, and my highscore is "+User.HighScore);
	}
	public void OnFacebook(){
		Share.ShareToFacebook();
	}
}

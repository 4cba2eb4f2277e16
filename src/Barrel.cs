/*
 * Swings a barrel between two heights fixed by Init; nothing moves until Init has run, and only
 * barrels with Move set are repositioned.
 */
using UnityEngine;

public class Barrel : MonoBehaviour {
	public int Number;
	public bool Move;
	public bool AutoInit;
	private float t;
	public float MoveRate = 5;
	public float MaxHeight;
	public float MinHeight;
	private float Highest = 550;
	private float Lowest = 100;

	private Vector3 WantMove;
	private bool Initialized = false;

	public float Max;
	// Use this for initialization
	void Start () {
		if (AutoInit) {
			Init (500);
		}
	}
	/// <summary>
	/// Heights are the current y plus and minus the distance, each clamped to 100..550; y 300 with
	/// distance 100 gives 200..400. AutoInit replaces the argument with Max.
	/// </summary>
	public void Init(float MaxDistance = 1000){
		if (AutoInit) {
			MaxDistance = Max;
		}
		MaxHeight = this.transform.position.y + MaxDistance;
		MinHeight = this.transform.position.y - MaxDistance;
		Debug.Log (MaxHeight);
		MaxHeight = Mathf.Clamp (MaxHeight, Lowest, Highest);
		MinHeight = Mathf.Clamp (MinHeight, Lowest, Highest);
		Initialized = true;
	}
	// Update is called once per frame
	void Update () {
		if (!Initialized) {
			return;
		}
		if (MoveRate > 0) {
			if (Move || t > 0) {
				t += Time.deltaTime*MoveRate;
				if(!Move && t < 0.5f){
					t = 1 - t;
				}
					if(t > 1){
						if(Move){
							t = t - 1;
						}
						else{
							t = 0;
						}
					}
				// a is 0 at t 0, 1 at t 0.5 and 0 again at t 1, one full up-and-down cycle.
				float a = 1-(Mathf.Cos (t*Mathf.PI*2f) * 0.5f + 0.5f);
				WantMove = this.transform.position;
				WantMove.y = (MaxHeight - MinHeight) * a + MinHeight;
			}
		}
		if (Move) {
			transform.position = Vector3.Lerp (transform.position, WantMove, 2);
		}
	}
}

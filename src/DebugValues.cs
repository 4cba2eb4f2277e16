using UnityEngine;

public class DebugValues : MonoBehaviour {

	public bool Music;
	public float Force = 50000;
	public float Gravity = 500;
	public float Drag = 0.1f;
	public float CameraSpeed = 2;
	public float MoveChance = 20;
	/// <summary>
	/// GameHandler turns any value below 1 into -1.
	/// </summary>
	public float lives;
	public bool Background = true;
	public bool MoveIncrease = true;
	// Use this for initialization
	void Start () {
		// Survives scene loads so GameHandler.GetDebugValues can read what the debug menu set.
		DontDestroyOnLoad (this);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

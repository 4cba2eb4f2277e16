/*
 * Runs the logo splash. It reuses or creates one object named AudioManager, then after 3 seconds
 * or a click plays the logo tween and loads scene 1 about 1.1 seconds later.
 */
using UnityEngine;

public class LogoMenu : MonoBehaviour
{
  public GameObject AudioPrefab;
  private AudioManager AudioObject;
  public UISprite Logo;
  public UITweener LogoTweener;
  public static bool LogoKilled;
  private float LogoTime = 3f;
  private float sceneSwapTime;
  private bool done;

  private void Start ()
  {
    var o = GameObject.Find ("AudioManager");
    if (o == null) {
      o = Instantiate(AudioPrefab, Vector3.zero, Quaternion.identity) as GameObject;
      o.name = "AudioManager";
    }
    AudioObject = o.GetComponent<AudioManager> ();
  }

  private void Update()
  {
    if (done)
      return;
    // LogoKilled is static, so on a later visit to this scene the tween is skipped and the swap
    // happens once sceneSwapTime (zero on a fresh instance) has passed.
    if (!LogoKilled) {
      if (Time.time > LogoTime || Input.GetMouseButtonDown(0)) {
        LogoTweener.Play();
        sceneSwapTime = Time.time + 1.1f;
        LogoKilled = true;
      }
    } else if (Time.time > sceneSwapTime) {
      done = true;
      SwapScene();
    }
  }

  public void SwapScene()
  {
    Application.LoadLevel(1);
  }
}

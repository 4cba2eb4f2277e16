/*
 * Keeps a persistent object that activates the Google Play Games platform, makes a silent sign-in
 * attempt 1.5 seconds after start, and sends menu requests through sign-in. TrySignIn plays a
 * background tween and disables the menu buttons while authentication runs. It then restores them
 * and dispatches a named action: start the game, show leaderboards or show achievements. Scores,
 * achievement increments and unlocks go through Social.Active. Unlock flags are set only from a
 * successful report, so a failed report can be sent again on a later call.
 */
using GooglePlayGames;
using UnityEngine;

public class GooglePlayHandler : MonoBehaviour
{
  public UITweener bgTween;
  public MenuHandler menuHandler;

  public bool SwitchToPortrait;
  public static bool InitialSignIn = false;
  private float signInTime = 10f;
  private bool bSingle;
  private bool bDouble;
  private bool bLeap;
  private int fails;
  private bool bFails;

  private void Start()
  {
    DontDestroyOnLoad(gameObject);

    // Activate the Google Play Games platform
    PlayGamesPlatform.Activate();

    // Sign-in to Google Play Games
    signInTime = Time.time + 1.5f;
  }

  private void Update()
  {
    if (Time.time > signInTime)
    {
      SimpleSignIn();
      // Moves the deadline 99999 seconds ahead, so the automatic sign-in does not repeat every
      // frame.
      signInTime += 99999;
    }
  }

  public void TrySignIn(string CallFunction = "")
  {
    if (!isSignedIn())
    {
      bgTween.Play();
      EnableButtons(false);
    }

    // Captured before Authenticate, so the action runs once either way: inside the callback when
    // sign-in was needed, or right after the call when the user was already authenticated.
    bool alreadySignedIn = isSignedIn();
    Social.localUser.Authenticate((success) =>
      {
        bgTween.PlayReverse();

        EnableButtons(true);
        // Runs even when success is false; Leader and Achieve recheck authentication, but Play
        // starts the game regardless.
        if (!alreadySignedIn)
          callAction(CallFunction);
      });
    if (alreadySignedIn)
      callAction(CallFunction);
  }

  private void callAction(string s)
  {
    switch(s)
    {
      case "Play":
        OnBeginGame();
        break;
      case "Leader":
        if (isSignedIn())
          OnShowLeaderboards();
        break;
      case "Achieve":
        if (isSignedIn())
        OnShowAchieve();
        break;
    }
  }

  private void EnableButtons(bool value)
  {
    menuHandler.EnableButtons(value);
  }

  private bool isSignedIn()
  {
    return Social.localUser.authenticated;
  }

  public void SignOut()
  {
    ((PlayGamesPlatform)Social.Active).SignOut();
  }

  public void StartGame()
  {
    OnBeginGame();
  }

  public void ShowLeaderboards()
  {
    TrySignIn("Leader");
  }

  public void ShowAchieve()
  {
    TrySignIn("Achieve");
  }

  public void PostScore(int Score)
  {
    if (!isSignedIn())
      return;

    // Post score
    Social.ReportScore(Score, "YOUR_LEADERBOARD_ID", (success) =>
      {
        Debug.Log("Score posted succes = " + success);
      });
  }

  public void SimpleSignIn()
  {
    Social.localUser.Authenticate((success) =>
      {
      });
    InitialSignIn = true;
  }

  private void OnBeginGame()
  {
    Debug.Log("Starting Game");
    Application.LoadLevel(2);
  }

  private void OnShowLeaderboards()
  {
    SwitchToPortrait = true;
    ((PlayGamesPlatform)Social.Active).ShowLeaderboardUI("YOUR_LEADERBOARD_ID");
  }

  private void OnShowAchieve()
  {
    SwitchToPortrait = true;
    Social.ShowAchievementsUI();
  }

  public void IncrementBarrels(int i)
  {
    ((PlayGamesPlatform)Social.Active).IncrementAchievement("YOUR_BARRELS_ACHIEVEMENT_1_ID", i, (success) =>
      {
      });
    ((PlayGamesPlatform)Social.Active).IncrementAchievement("YOUR_BARRELS_ACHIEVEMENT_2_ID", i, (success) =>
      {
      });
    ((PlayGamesPlatform)Social.Active).IncrementAchievement("YOUR_BARRELS_ACHIEVEMENT_3_ID", i, (success) =>
      {
      });
  }

  public void UnlockSingleMove()
  {
    if (bSingle)
      return;
    // bSingle becomes true only when the report succeeds, so later calls skip it and a failed
    // report can happen again.
    Social.ReportProgress("YOUR_SINGLE_MOVE_ACHIEVEMENT_ID", 100.0, (success) =>
      {
        bSingle = success;
      });
  }

  public void UnlockDoubleMove()
  {
    if (bDouble)
      return;
    Social.ReportProgress("YOUR_DOUBLE_MOVE_ACHIEVEMENT_ID", 100.0, (success) =>
      {
        bDouble = success;
      });
  }

  public void UnlockLeap()
  {
    if (bLeap)
      return;
    Social.ReportProgress("YOUR_LEAP_ACHIEVEMENT_ID", 100.0, (success) =>
      {
        bLeap = success;
      });
  }

  public void IncFails()
  {
    if (bFails)
      return;
    fails++;
    // Ten IncFails calls without a ResetFails reach the threshold; until a report succeeds, every
    // further call reports again.
    if (fails >= 10)
      Social.ReportProgress("YOUR_FAILS_ACHIEVEMENT_ID", 100.0, (success) =>
        {
          bFails = success;
        });
  }

  public void ResetFails()
  {
    fails = 0;
  }
}

/*
 * On start, activates the Google Play Games social platform, asks the local user to sign in when
 * not yet authenticated, and enables the default achievement-completion banner; load is a
 * progress-report callback that only logs its outcome.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;

public class GameCenter : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
      GooglePlayGames.PlayGamesPlatform.Activate();
				if(!Social.localUser.authenticated) {
						login ();
				}
      GameCenterPlatform.ShowDefaultAchievementCompletionBanner(true);
    }

  void login()
{
Social.localUser.Authenticate((bool success) => {
if (success) {
string log = "Username: " + Social.localUser.userName + "\nUser ID: " +
Social.localUser.id + "\nIsUnderage: " + Social.localUser.underage;
} else
    Debug.Log("Authentication failed");
});
}
		void load(bool result) {
						if (result) {
								Debug.Log("Successfully reported progress");


						} else {
								Debug.Log("Failed to report progress");
						}
		}

}

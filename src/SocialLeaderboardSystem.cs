using UnityEngine;

/// <summary>
/// Tells whether the player is signed in to the platform's social service. GameIntro skips the
/// login when this is already true.
/// </summary>
public class SocialLeaderboardSystem : MonoBehaviour {

	public bool isLoggedIn { get { return Social.localUser.authenticated; } }
}

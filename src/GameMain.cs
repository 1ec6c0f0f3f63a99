using UnityEngine;

/// <summary>
/// The level scene's controller, on its "Player" object. Only what Globals calls is here: the iAd
/// banner is iOS-only, so hiding it does nothing on Android, as in MainMenu.
/// </summary>
public class GameMain : MonoBehaviour
{
	public void iadBannerHide()
	{
	}
}

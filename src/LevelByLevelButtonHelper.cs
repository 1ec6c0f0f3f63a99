using UnityEngine;

/// <summary>
/// On each of Level1..Level10: shows the button's lock, its highlight and its stars.
/// </summary>
public class LevelByLevelButtonHelper : MonoBehaviour
{
	public GameObject LockImage;
	public GameObject SelectedImage;
	public GameObject[] Stars;
	
	public void setLevelByLevelButtonState(bool bLocked, bool bSelected, int starNum)
	{
		LockImage.SetActive(bLocked);
		SelectedImage.SetActive(bSelected);
		for (int i = 0; i < Stars.Length; i++)
		{
			Stars[i].SetActive(i < starNum);
		}
	}
}

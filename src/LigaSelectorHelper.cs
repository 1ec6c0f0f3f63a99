using UnityEngine;

/// <summary>
/// On the league panel: turns the five league buttons' colliders off while a pack downloads, so that no
/// league can be picked, and on again after.
/// </summary>
public class LigaSelectorHelper : MonoBehaviour
{
	public GameObject NoviceButton;
	public GameObject TankerButton;
	public GameObject DeliveryButton;
	public GameObject LongButton;
	public GameObject XXLButton;
	
	public void DisableLigaButtons()
	{
		SetLigaButtons(false);
	}
	
	public void EnableLigaButtons()
	{
		SetLigaButtons(true);
	}
	
	void SetLigaButtons(bool bEnable)
	{
		GameObject[] buttons = { NoviceButton, TankerButton, DeliveryButton, LongButton, XXLButton };
		foreach (GameObject button in buttons)
		{
			button.GetComponent<BoxCollider>().enabled = bEnable;
		}
	}
}

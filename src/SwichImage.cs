using UnityEngine;

/// <summary>
/// On an option switch: shows its on image or its off image.
/// </summary>
public class SwichImage : MonoBehaviour
{
	public GameObject OnImage;
	public GameObject OffImage;
	
	public void swichOn(bool bOn)
	{
		OnImage.SetActive(bOn);
		OffImage.SetActive(!bOn);
	}
}

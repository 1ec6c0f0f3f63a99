using UnityEngine;

/// <summary>
/// On the message panel: shows Globals' messages on the panel's label.
/// </summary>
public class MessageBoxHelper : MonoBehaviour
{
	public UILabel MessageLabel;
	
	public void SetText(string txt)
	{
		MessageLabel.text = txt;
	}
}

/*
 * Toggles between a logged-in and a logged-out view, and exposes write-only Name and Photo
 * properties that update the user name text and image.
 */
using UnityEngine;
using UnityEngine.UI;

public class FacebookPanel : MonoBehaviour
{
	[SerializeField]
	private RectTransform loggedIn;

	[SerializeField]
	private RectTransform loggedOut;

	[SerializeField]
	private Button LoginButton;

	[SerializeField]
	private Button LogoutButton;

	[SerializeField]
	private Button SendScoreButton;

	[SerializeField]
	private Button ReceiveScoreButton;

	[SerializeField]
	private Text UserNameText;

	[SerializeField]
	private Image UserImage;

	public string Name
	{
		set
		{
			this.UserNameText.text = value;
		}
	}

	public Sprite Photo
	{
		set
		{
			this.UserImage.sprite = value;
		}
	}

	private void Start()
	{
		// Starts logged out; ManagePanels keeps exactly one of the two views active.
		this.ManagePanels(false);
	}

	public void ManagePanels(bool logged)
	{
		this.loggedIn.gameObject.SetActive(logged);
		this.loggedOut.gameObject.SetActive(!logged);
	}
}

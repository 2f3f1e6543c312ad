/*
 * Shows a stage button's earned stars from its Level<name>Stars key and unlocks the stage when the
 * player's total stars exceed three times its number; stage 2 needs more than 6.
 */
using UnityEngine;
using UnityEngine.UI;

public class stageLevelDetails : MonoBehaviour {

	public Image[] starImages;
	int numberOfStars;
	public GameObject lockPanel;
	// Use this for initialization
	void Start ()
	{
		numberOfStars = PlayerPrefs.GetInt ("Level" + gameObject.name + "Stars", 0);
		UpdateStarsStatus (numberOfStars);

		if (gameObject.name != "0" && int.Parse (gameObject.name) * 3 < FindObjectOfType<MainMenus> ().starsPlayerHas) {
			lockPanel.SetActive (false);
			GetComponent<Button> ().interactable = true;
		
		}
	}

	public void UpdateStarsStatus (int starsCount)
	{

		for (int i = 0; i < numberOfStars; i++) {
			starImages [i].color = Color.white;
		}
	}

}

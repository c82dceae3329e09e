/*
 * Shows a newly unlocked character. Start instantiates the prefab at characterToUnlockIndex, poses
 * it inside characterContainer, marks it unlocked in PlayerPrefs and spawns fireworks. The share
 * and select buttons save it as the selected character and start a new game, with or without
 * sharing. The close button only closes the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UnlockCharacterPanelController : MonoBehaviour
{
	public Text characterName;
    public GameObject characterContainer;
	public GameObject newText;

    public GameObject closeButton;
    public GameObject shareButton;
    public GameObject selectButton;

	/// <summary>
	/// Must be set before Start runs. An index outside playerPrefabs leaves no character shown,
	/// though the fireworks still play.
	/// </summary>
	public int characterToUnlockIndex;

    private void Start()
	{
		GameObject newCharacter = GetCharacter(characterToUnlockIndex);

		if (newCharacter != null)
		{
            newCharacter.transform.SetParent(characterContainer.transform);
            newCharacter.transform.localRotation = Quaternion.Euler(-20, 45, -20);
            newCharacter.transform.localScale = new Vector3(200, 200, 200);
            newCharacter.transform.localPosition = new Vector3(0, -100, -200);

			// Layer 5 is Unity's built-in UI layer. Only the root and its direct child named model
			// are moved onto it, not deeper children.
			int characterLayer = 5;

			newCharacter.layer = characterLayer;
			newCharacter.transform.Find("model").gameObject.layer = characterLayer;


            characterName.text = newCharacter.GetComponent<Player>().playerName;

            // The status is read before it is overwritten. The prefab's defaultUnlocked value is
            // the fallback when no key exists, and NEW shows only if the character was still
            // locked.
            bool unlocked = PlayerPrefs.GetInt(newCharacter.GetComponent<Player>().playerId, newCharacter.GetComponent<Player>().defaultUnlocked ? 1 : 0) == 1;

            if (unlocked)
                newText.SetActive(false);
            else
                newText.SetActive(true);

            // Written every time, so the character stays unlocked on later runs.
            PlayerPrefs.SetInt(newCharacter.GetComponent<Player>().playerId, 1);
            PlayerPrefs.Save();


            Singleton<SoundManager>.Instance.PlaySfx(Singleton<SoundManager>.Instance.unlockSound);
		}




        //Fireworks
        GameObject fireCracker = Instantiate(Singleton<UIManager>.Instance.fireCrackerParticlePrefab);
        fireCracker.transform.parent = characterContainer.transform;
        Singleton<SoundManager>.Instance.PlaySfx(Singleton<SoundManager>.Instance.fireworksSound);
	}



    private GameObject GetCharacter(int characterIndex)
    {
        GameObject newPlayer = null;

        //Instantiate new character
        int numCharacters = Singleton<GameManager>.Instance.playerPrefabs.Length;
        // An out-of-range index returns null, and Start then skips all character setup.
        if (characterToUnlockIndex >= 0 && characterToUnlockIndex < numCharacters)
        {
            GameObject newPlayerPrefab = Singleton<GameManager>.Instance.playerPrefabs[characterIndex];
            newPlayer = Instantiate(newPlayerPrefab);
        }

        return newPlayer;
    }


    public void OnButtonShare()
    {
        PlayerPrefs.SetInt(Constants.PrefKeyCharacterIndex, characterToUnlockIndex);
        PlayerPrefs.Save();

		Singleton<GameManager>.Instance.NewGameAndShare();
        Singleton<SoundManager>.Instance.PlaySfx(Singleton<SoundManager>.Instance.buttonClickSound);
    }



    public void OnButtonSelect()
    {
        PlayerPrefs.SetInt(Constants.PrefKeyCharacterIndex, characterToUnlockIndex);
        PlayerPrefs.Save();

		Singleton<GameManager>.Instance.NewGame();
        Singleton<SoundManager>.Instance.PlaySfx(Singleton<SoundManager>.Instance.buttonClickSound);
    }


    public void OnButtonClose()
    {
		Singleton<UIManager>.Instance.CloseUnlockCharacter();
		// After closing, a finished game returns to the game over screen.
		if (Singleton<GameManager>.Instance.isGameOver)
			Singleton<UIManager>.Instance.ShowGameOver2();
        Singleton<SoundManager>.Instance.PlaySfx(Singleton<SoundManager>.Instance.buttonClickSound);

	}
}

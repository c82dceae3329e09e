/*
 * Builds one scroll-snap page per player prefab in Awake. Each page gets a name, an unlock flag
 * from saved preferences and a posed 3D model. Start jumps to the saved character and subscribes
 * to page changes and to unlock purchases. A page change sets focus and shows share only for
 * unlocked characters. Share saves the index and starts a new game.
 */
using UnityEngine;
using UnityEngine.UI;
using Extensions = UnityEngine.UI.Extensions;

public class PickCharacterPanelController : MonoBehaviour {

    public GameObject charactersScrollSnap;
    public Transform scrollSnapContent;
    public GameObject sampleCharacterListItem;
    public GameObject shareButton;

    /// <summary>
    /// Index of the page last reported by the scroll snap. OnButtonShare saves it as the chosen
    /// character.
    /// </summary>
    int currentSelectedItemIndex;

    private void Awake() {
        PopulateList();
    }

    private void Start() {

        // Invoke calls the method by its name string 0.2 s later, so renaming ScrollToStartPage
        // breaks this without a compile error.
        Invoke("ScrollToStartPage", .2f);

        charactersScrollSnap.GetComponent<Extensions.ScrollSnap>().onPageChange += OnItemChanged;

        GameManager.Instance.GetComponent<Purchaser>().OnIAPPurchasedUnlockSuccessfully += OnPurchasedUnlockCharacter;
    }

    private void OnDisable() {
        charactersScrollSnap.GetComponent<Extensions.ScrollSnap>().onPageChange -= OnItemChanged;

        // The game manager may already be gone when this object is disabled, for example during
        // teardown, so the unsubscribe is skipped then.
        if (Singleton<GameManager>.Instance != null) {
            Singleton<GameManager>.Instance.GetComponent<Purchaser>().OnIAPPurchasedUnlockSuccessfully -= OnPurchasedUnlockCharacter;
        }
    }

    void ScrollToStartPage() {
        // When nothing has been saved yet, the picker opens on page 28, the character that plays,
        // so the prefab array needs at least 29 entries.
        int characterIndex = PlayerPrefs.GetInt(Constants.PrefKeyCharacterIndex,
            28);

        charactersScrollSnap.GetComponent<Extensions.ScrollSnap>().ChangePage(characterIndex);
    }

    void OnItemChanged(int itemIndex) {
        currentSelectedItemIndex = itemIndex;
        // Page index doubles as the prefab index, which holds because PopulateList adds the
        // children in array order.
        GameObject prefab = GameManager.Instance.playerPrefabs[itemIndex];
        // Unlock state is stored under the player's id, falling back to the prefab's
        // defaultUnlocked flag when no value has been saved.
        bool isUnlocked = PlayerPrefs.GetInt(prefab.GetComponent<Player>().playerId, prefab.GetComponent<Player>().defaultUnlocked ? 1 : 0) == 1;
        // Page 0 never shows share, even when it is unlocked.
        if (isUnlocked && itemIndex > 0) {
            shareButton.SetActive(true);
        } else {
            shareButton.SetActive(false);
        }

        // Exactly one item gets focus and every other item loses it.
        for (int i = 0; i < scrollSnapContent.transform.childCount; i++) {
            Transform child = scrollSnapContent.transform.GetChild(i);
            CharacterListItem item = child.GetComponent<CharacterListItem>();
            if (itemIndex == i) {
                item.OnFocus();
            } else {
                item.OnLostFocus();
            }
        }
    }

    void PopulateList() {
        int numCharacters = GameManager.Instance.playerPrefabs.Length;
        for (int i = 0; i < numCharacters; i++) {
            GameObject playerPrefab = GameManager.Instance.playerPrefabs[i];

            GameObject itemObject = Instantiate(sampleCharacterListItem);
            itemObject.transform.SetParent(scrollSnapContent.transform);

            CharacterListItem item = itemObject.GetComponent<CharacterListItem>();
            // Scale is reset to 1 after parenting, so the item keeps its prefab size under the
            // scaled content.
            item.transform.localScale = new Vector3(1, 1, 1);
            item.nameText.text = playerPrefab.GetComponent<Player>().playerName;
            item.isUnlocked = PlayerPrefs.GetInt(playerPrefab.GetComponent<Player>().playerId, playerPrefab.GetComponent<Player>().defaultUnlocked ? 1 : 0) == 1;
            item.itemIndex = i;

            // The model is a child of the list item, which is how UnlockPlayer finds its Player
            // component through GetComponentInChildren.
            item.player = Instantiate(playerPrefab);
            item.player.transform.SetParent(itemObject.transform);
            item.player.transform.localRotation = Quaternion.Euler(-20, 45, -20);
            item.player.transform.localScale = new Vector3(100, 100, 100);
            item.player.transform.localPosition = new Vector3(0, -100, -100);
        }
    }

    void OnPurchasedUnlockCharacter(string playerId) {
        UnlockPlayer(playerId);
    }

    /// <summary>
    /// Every item whose model has a matching id is scrolled to and unlocked. With duplicate ids,
    /// the last match ends up as the shown page.
    /// </summary>
    public void UnlockPlayer(string playerId) {
        for (int i = 0; i < scrollSnapContent.transform.childCount; i++) {
            Transform child = scrollSnapContent.transform.GetChild(i);
            CharacterListItem item = child.GetComponent<CharacterListItem>();
            if (string.Equals(item.GetComponentInChildren<Player>().playerId, playerId)) {
                charactersScrollSnap.GetComponent<Extensions.ScrollSnap>().ChangePage(i);
                item.Unlock();
            }
        }
    }

    public void OnButtonClose() {
        Singleton<UIManager>.Instance.ClosePickCharacter();
        Singleton<SoundManager>.Instance.PlaySfx(Singleton<SoundManager>.Instance.buttonClickSound);
    }

    public void OnButtonShare() {
        // Saved so that the new game that NewGameAndShare starts uses this character.
        PlayerPrefs.SetInt(Constants.PrefKeyCharacterIndex, currentSelectedItemIndex);
        PlayerPrefs.Save();
        Singleton<GameManager>.Instance.NewGameAndShare();
    }
}

/*
 * Shows one character in a selection carousel: a 3D player model with select or buy controls,
 * chosen by unlock state. Start caches the shaders and the model's renderer and animator, so
 * player must be assigned before Start runs. Start also fills in the store price if the Purchaser
 * is ready, and it subscribes to OnIAPInitialized in case the store becomes ready later. OnFocus
 * and OnLostFocus change the shader, scale, depth and visible buttons. Unlock plays a celebration
 * tween and saves the unlocked state.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using DG.Tweening;

public class CharacterListItem : MonoBehaviour
{
    public Text nameText;
    public Button selectButton;
    public Button buyButton;
    public Text priceText;
    [HideInInspector]
    public GameObject player;

    /// <summary>
    /// focusState starts at -1, which matches neither code, so the first call to OnFocus or
    /// OnLostFocus always runs fully.
    /// </summary>
    private int FOCUSED = 0;
    private int UNFOCUSED = 1;
    private int focusState = -1;
    private Shader normalShader;
    private Shader grayscaleShader;
    private GameObject modelMesh;
    private Renderer modelRenderer;
    private Animator modelAnimator;
    [HideInInspector]
    public int itemIndex;
    [HideInInspector]
    public bool isUnlocked;

    void Start()
    {
        normalShader = Shader.Find("Legacy Shaders/Diffuse");
        grayscaleShader = Shader.Find("Custom/Grayscale");

        // The player object needs a child named "model" that has both a Renderer and an Animator;
        // OnFocus, OnLostFocus and Unlock all use the cached references.
        modelMesh = player.transform.Find("model").gameObject;
        modelRenderer = modelMesh.GetComponent<Renderer>();
        modelAnimator = modelMesh.GetComponent<Animator>();

        int layerIndex = 5; // UI Layer
        player.layer = layerIndex;
        modelMesh.layer = layerIndex;

        if (isUnlocked)
        {
            selectButton.gameObject.SetActive(true);
            buyButton.gameObject.SetActive(false);
        }
        else
        {
            selectButton.gameObject.SetActive(false);
            buyButton.gameObject.SetActive(true);

            // Without an initialized store the buy button stays disabled and shows "N/A" until
            // OnIAPInitialized updates the price and enables it.
            if (Singleton<GameManager>.Instance.GetComponent<Purchaser>().IsInitialized())
            {
                // Query Product from IAP Cataglog
                string productId = player.GetComponent<Player>().playerId;
                Product product = Singleton<GameManager>.Instance.GetComponent<Purchaser>().GetProduct(productId);

                // When the product is missing, both parts are empty and the price text is just the
                // separating space, while the button is still made interactable.
                string localizedPriceString = (product == null) ? string.Empty : product.metadata.localizedPrice.ToString();
                string currencySymbol = (product == null) ? string.Empty : MiscUtil.GetCurrencySymbol(product.metadata.isoCurrencyCode);

                buyButton.interactable = true;
                // For example, a symbol "$" and a price of 0.99 produce "$ 0.99".
                priceText.text = string.Format("{0} {1}", currencySymbol, localizedPriceString);
            }
            else
            {
                buyButton.interactable = false;
                priceText.text = "N/A";
            }
        }

        // The handler is added even for unlocked items; OnIAPInitialized checks isUnlocked itself.
        Singleton<GameManager>.Instance.GetComponent<Purchaser>().OnIAPInitialized += OnIAPInitialized;
    }

    void OnDisable()
    {
        // Unsubscribing is skipped when no GameManager instance exists.
        if (Singleton<GameManager>.Instance != null)
        {
            Singleton<GameManager>.Instance.GetComponent<Purchaser>().OnIAPInitialized -= OnIAPInitialized;
        }
    }

    public void OnFocus()
    {
        // The early return keeps repeated focus calls from replaying countSound and resetting the
        // transform.
        if (focusState == FOCUSED)
        {
            return;
        }

        focusState = FOCUSED;

        nameText.gameObject.SetActive(true);

        if (isUnlocked)
        {
            selectButton.gameObject.SetActive(true);
            buyButton.gameObject.SetActive(false);
            modelRenderer.material.shader = normalShader;
            // Only unlocked items turn their animator on when focused, so a locked model stays
            // still once OnLostFocus has disabled it.
            modelAnimator.enabled = true;
        }
        else
        {
            selectButton.gameObject.SetActive(false);
            buyButton.gameObject.SetActive(true);
            modelRenderer.material.shader = grayscaleShader;
        }

        // A focused model is twice the unfocused scale (160 vs 80) and sits 200 units further
        // along local z (-300 vs -100).
        player.transform.localScale = new Vector3 (160.0f, 160.0f, 160.0f);
        player.transform.localPosition = new Vector3(0.0f, -100.0f, -300.0f);

        Singleton<SoundManager>.Instance.PlaySfx(Singleton<SoundManager>.Instance.countSound);
    }

    public void OnLostFocus()
    {
        if (focusState == UNFOCUSED)
        {
            return;
        }

        focusState = UNFOCUSED;

        nameText.gameObject.SetActive(false);
        selectButton.gameObject.SetActive(false);
        buyButton.gameObject.SetActive(false);

        // The shader is chosen again from isUnlocked, so an item unlocked since its last focus
        // change shows its normal shader.
        if (isUnlocked)
        {
            modelRenderer.material.shader = normalShader;
        }
        else
        {
            modelRenderer.material.shader = grayscaleShader;
        }

        player.transform.localScale = new Vector3(80.0f, 80.0f, 80.0f);
        player.transform.localPosition = new Vector3(0.0f, -100.0f, -100.0f);

        modelAnimator.enabled = false;
    }

    public void OnSelectButton()
    {
        if (isUnlocked)
        {
            // Saves the chosen index before NewGame so the new game can read it; a locked item
            // ignores the click.
            PlayerPrefs.SetInt(Constants.PrefKeyCharacterIndex, itemIndex);
            PlayerPrefs.Save();

            Singleton<GameManager>.Instance.NewGame();

            Singleton<SoundManager>.Instance.PlaySfx(Singleton<SoundManager>.Instance.buttonClickSound);
        }
    }

    public void OnBuyButton()
    {
        if (!isUnlocked)
        {
            string productId = player.GetComponent<Player>().playerId;
            // This only starts the store purchase and does not call Unlock itself.
            Singleton<GameManager>.Instance.GetComponent<Purchaser>().BuyProductID(productId);
        }
    }

    /// <summary>
    /// Unlock writes the player id as a PlayerPrefs key with value 1 and sets isUnlocked, so later
    /// focus changes show the select button.
    /// </summary>
    public void Unlock()
    {
        GameObject fireCrackerParticleObject = Instantiate(Singleton<UIManager>.Instance.fireCrackerParticlePrefab);
        fireCrackerParticleObject.transform.parent = transform;

        // The animator is off while the punch tweens run and is turned back on at the end. The 2 s
        // rotation and the joined 1 s scale start together, so the sequence lasts about 2 s.
        Sequence sequence = DOTween.Sequence();
        sequence.AppendCallback(() => {
            modelAnimator.enabled = false;
        });
        sequence.Append(modelMesh.transform.DOPunchRotation(new Vector3(0f, 200f, 0f), 2f, 10, 1f));
        sequence.Join(modelMesh.transform.DOPunchScale(new Vector3(1f, 1f, 1f), 1f, 10, 1f));
        sequence.AppendCallback(() => {
            modelAnimator.enabled = true;
        });

        // The shader, buttons and saved state change right away while the tween plays on.
        modelRenderer.material.shader = normalShader;
        buyButton.gameObject.SetActive(false);
        selectButton.gameObject.SetActive(true);
        
        PlayerPrefs.SetInt(player.GetComponent<Player>().playerId, 1);
        PlayerPrefs.Save();
        isUnlocked = true;

        Singleton<SoundManager>.Instance.PlaySfx(Singleton<SoundManager>.Instance.unlockSound);
    }

    void OnIAPInitialized()
    {
        if (!isUnlocked)
        {
            // Query Product from IAP Cataglog
            string productId = player.GetComponent<Player>().playerId;
            Product product = Singleton<GameManager>.Instance.GetComponent<Purchaser>().GetProduct(productId);

            // With no product, the button keeps whatever state Start gave it, such as disabled
            // with "N/A".
            if (product == null)
            {
                return;
            }

            buyButton.interactable = true;
            // Same "symbol price" format as Start.
            priceText.text = string.Format("{0} {1}", MiscUtil.GetCurrencySymbol(product.metadata.isoCurrencyCode), product.metadata.localizedPrice.ToString());
        }
    }
}

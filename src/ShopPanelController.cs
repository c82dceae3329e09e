/*
 * Fills in the shop panel when it opens and sends its buttons to the GameManager's purchaser and
 * rewarded ads, with each button playing a click sound. The price label shows the store's
 * localized price after a currency symbol looked up from the ISO code. If the purchaser isn't
 * initialized, the label shows N/A instead. When no rewarded ad is available, the watch-ad button
 * is disabled and greyed.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;

public class ShopPanelController : MonoBehaviour
{
    public Text priceText;
    public Text buyCoinsDescText;
    public Button watchAdButton;

    // Start is called before the first frame update
    void Start()
    {
        Singleton<UIManager>.Instance.ShowCoinStat();

        if (Singleton<GameManager>.Instance.GetComponent<Purchaser>().IsInitialized())
        {
            // The product is looked up only after the initialization check passes.
            Product product = Singleton<GameManager>.Instance.GetComponent<Purchaser>().GetProduct(Purchaser.kProductIDBuyCoins);
            var price = product.metadata.localizedPrice.ToString();
            var symbol = MiscUtil.GetCurrencySymbol(product.metadata.isoCurrencyCode);

            // The symbol comes first, separated from the price by a single space.
            priceText.text = $"{symbol} {price}";
        }
        else
        {
            priceText.text = "N/A";
        }

        if (!Singleton<GameManager>.Instance.IsRewardedAdAvailable())
        {
            // Availability is checked only in Start, so the button stays disabled while this panel
            // instance remains open.
            watchAdButton.interactable = false;
            watchAdButton.GetComponent<RawImage>().color = Color.gray;
        }
    }

    public void OnButtonBuyCoins()
    {
        Singleton<GameManager>.Instance.GetComponent<Purchaser>().BuyProductID(Purchaser.kProductIDBuyCoins);
        Singleton<SoundManager>.Instance.PlaySfx(Singleton<SoundManager>.Instance.buttonClickSound);
    }

    public void OnButtonWatchAd()
    {
        Singleton<GameManager>.Instance.ShowRewardedAd();
        Singleton<SoundManager>.Instance.PlaySfx(Singleton<SoundManager>.Instance.buttonClickSound);
    }

    public void OnButtonClose()
    {
        Singleton<UIManager>.Instance.CloseShop();
        Singleton<SoundManager>.Instance.PlaySfx(Singleton<SoundManager>.Instance.buttonClickSound);
    }
}

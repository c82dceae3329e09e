/*
 * Closes the purchase thank-you panel and bursts 2000 coins when the claim button is pressed.
 */
using UnityEngine;
using UnityEngine.UI;

public class ThankYouPurchasingPanelController : MonoBehaviour
{


    private void Start()
    {

    }

    public void OnButtonClaimPurchase()
    {
        Singleton<UIManager>.Instance.CloseThankYouPurchasing();

		Singleton<UIManager>.Instance.BurstCoins(2000);
    }
}

/*
 * Asks Billing to buy the given product id; when paid, it saves and applies ad removal and shows
 * the in-app popup, otherwise the failed popup.
 */
using UnityEngine;

/// <summary>
/// Buys the remove-ads product through the app store's billing.
/// </summary>
public class InAppManager : MonoBehaviour
{
    public void PurchaseProduct(int value, string id)
    {
        Billing.Purchase(id, paid =>
        {
            Menu menu = FindObjectOfType<Menu>();
            if (!paid)
            {
                menu.GoToPopUpFaildScreen();
                return;
            }

            PlayerPrefs.SetInt(StaticKey.Product_Id_RemoveAds, 1);
            // AdsManager reads the saved key only in Awake, so the live flag is also set to stop
            // ads this session.
            AdsManager.instance._removeAds = true;
            menu.GoToPopUpInAppScreen();
        });
    }
}

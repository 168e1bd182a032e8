/*
 * Purchase asks the IAP SDK to buy the product named IapName.
 */
using Sdkbox;
using UnityEngine;

public class IAPPurchase : MonoBehaviour
{
    public IAP IapSdk;
    public string IapName;

    public void Purchase()
    {
        IapSdk.purchase(IapName);
    }
}

/*
 * Locks the premium recycler's purchase button once Story reports it owned. Start caches the
 * required Button and IAPPriceDisplay and then checks ownership through DisableIfPurchased.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Props.IAP
{
    [RequireComponent(typeof (IAPPriceDisplay))]
    [RequireComponent(typeof (Button))]
    public class IAPPremiumRecycler : MonoBehaviour
    {
        public string IapName;

        private Button _purchaseButton;
        private IAPPriceDisplay _priceDisplay;

        public void Start()
        {
            _purchaseButton = GetComponent<Button>();
            _priceDisplay = GetComponent<IAPPriceDisplay>();

            DisableIfPurchased();
        }

        /// <summary>
        /// IAPCallbackHandler calls this again after a restore or purchase, so Start must already
        /// have cached both components.
        /// </summary>
        public void DisableIfPurchased()
        {
            if (Story.Instance.HasPremiumRecycler)
            {
                _purchaseButton.enabled = false;
                _priceDisplay.PurchasedForever();
            }
        }
    }
}

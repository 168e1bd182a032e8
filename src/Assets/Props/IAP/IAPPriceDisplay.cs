/*
 * Shows an in-app product's price and caches each value in PlayerPrefs under IapName plus
 * ".price", so a price fetched in an earlier session reappears at Start. PurchasedForever writes a
 * final label and then locks the text against further changes.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Props.IAP
{
    public class IAPPriceDisplay : MonoBehaviour
    {
        public string IapName;
        public Text PriceDisplay;

        private bool _canEditText = true;

        public string TextPrice
        {
            get
            {
                // With no stored price, this falls back to the label's current text.
                return PlayerPrefs.GetString(IapName + ".price", PriceDisplay.text);
            }
            set
            {
                // After PurchasedForever, price refreshes such as those from
                // IAPCallbackHandler.OnRefresh are dropped.
                if (!_canEditText) return;

                PlayerPrefs.SetString(IapName + ".price", value);
                PriceDisplay.text = value;
            }
        }

        private void Start()
        {
           PriceDisplay.text = TextPrice;
        }

        public void PurchasedForever()
        {
            TextPrice = "Installed";
            _canEditText = false;
        }
    }
}

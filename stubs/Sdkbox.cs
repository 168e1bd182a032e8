// Stand-in for the SDKBOX IAP plug-in: a billing component that lists its products but never takes a payment.
using System.Collections.Generic;
using UnityEngine;

namespace Sdkbox
{
    public struct Product
    {
        public string name;
        public string price;
    }

    /// <summary>
    /// Talks to the components beside it by message, as the plug-in calls its callbacks.
    /// </summary>
    public class IAP : MonoBehaviour
    {
        /// <summary>
        /// The products on sale; the host sets them before Start.
        /// </summary>
        public List<Product> Products = new List<Product>();

        private void Start()
        {
            Debug.Log("IAP: initialised with " + Products.Count + " products");
            gameObject.SendMessage("OnInitialized", true, SendMessageOptions.DontRequireReceiver);
            gameObject.SendMessage("OnRefresh", Products.ToArray(), SendMessageOptions.DontRequireReceiver);
        }

        /// <summary>
        /// Nothing can be paid here, so no purchase is ever reported.
        /// </summary>
        public void purchase(string product)
        {
            Debug.Log("IAP: purchase of " + product + " not made: there is no billing service");
        }

        /// <summary>
        /// Nothing was ever bought, so nothing is restored.
        /// </summary>
        public void restore()
        {
            Debug.Log("IAP: restore: nothing to restore");
        }

        /// <summary>
        /// For tests only: reports the product as paid, as the plug-in does after a real payment.
        /// A name not in Products is reported with no price.
        /// </summary>
        public void ReportPaidForTest(string productName)
        {
            Product product = Products.Find(p => p.name == productName);
            if (product.name == null)
            {
                product = new Product { name = productName };
            }
            Debug.Log("IAP: test reports " + productName + " as paid");
            gameObject.SendMessage("OnPurchaseSuccessful", product, SendMessageOptions.DontRequireReceiver);
        }
    }
}

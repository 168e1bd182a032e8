/*
 * Receives the IAP SDK's callbacks and applies them to the shop UI and the saved Story state.
 * Callbacks with effects are wrapped in closures and queued, and Update runs them, so the effects
 * happen in the frame loop rather than inside the callback. A refresh writes each store price into
 * the matching IAPPriceDisplay and then asks the SDK to restore. Restored or purchased products
 * unlock the premium recycler or add metal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Props.IAP;
using Sdkbox;
using UnityEngine;

public class IAPCallbackHandler : MonoBehaviour
{
    private IAPPriceDisplay[] _iapPriceDisplays;
    private IAPMetalValue[] _iapMetalValues;
    private IAPPremiumRecycler _iapRecycler;

    /// <summary>
    /// Holds pending actions from SDK callbacks; Update runs them in arrival order.
    /// </summary>
    private readonly Queue<Action> _dispatcher = new Queue<Action>();

    public void Awake()
    {
        _iapPriceDisplays = GetComponentsInChildren<IAPPriceDisplay>();
        _iapMetalValues = GetComponentsInChildren<IAPMetalValue>();
        _iapRecycler = GetComponentInChildren<IAPPremiumRecycler>();
    }

    public void Update()
    {
        // Drains the whole queue, including any action enqueued while earlier ones are running.
        while (_dispatcher.Count > 0)
        {
            _dispatcher.Dequeue()();
        }
    }

    public void OnInitialized(bool initialized)
    {
        // sent after initialization completed
    }

    public void OnRefresh(Product[] allIap)
    {
        _dispatcher.Enqueue(() =>
        {
            Debug.Log("Retrieving IAP prices");
            foreach (var product in allIap)
            {
                // A product with no matching display is only logged.
                var display = _iapPriceDisplays.FirstOrDefault(d => d.IapName == product.name);
                if (display != null)
                {
                    display.TextPrice = product.price;
                }

                Debug.Log("Refreshed: " + product.name + "(" + product.price + ")");
            }

            // BUG ? IAP seems not fully initialized at this point, so we
            // restore now to let IAP SDK call OnRestored once fully ready
            GetComponent<IAP>().restore();
        });
    }

    public void OnRestored(Product product)
    {
        // Only the premium recycler is handled on restore; other restored products are ignored.
        if (product.name == _iapRecycler.IapName)
        {
            _dispatcher.Enqueue(() =>
            {
                Story.Instance.HasPremiumRecycler = true;
                _iapRecycler.DisableIfPurchased();

                Debug.Log("Restored: " + product.name + "(" + product.price + ")");
            });
        }
    }

    public void OnRestoreComplete(bool success, string message)
    {
        Debug.Log("Everything restored: " + success + "(" + message + ")");
    }

    public void OnPurchaseSuccessful(Product product)
    {
        _dispatcher.Enqueue(() => HandlePurchase(product.name));
    }

    private void HandlePurchase(string productName)
    {
        // SingleOrDefault throws if two IAPMetalValue children share this IapName.
        var iapMetalValue = _iapMetalValues.SingleOrDefault(v => v.IapName == productName);

        if (iapMetalValue != null)
        {
            Story.Instance.MetalAvailable += iapMetalValue.NbMetal;
        }
        else if (_iapRecycler.IapName == productName)
        {
            Story.Instance.HasPremiumRecycler = true;
            _iapRecycler.DisableIfPurchased();
        }

        // The reward sound and the save still run when the product name matches neither case.
        AudioController.Play("EGP_Reward Coin Signal 06_mono");
        Story.Instance.Save();
    }
}

/*
 * Shows this product's metal amount, NbMetal, in the TextAmount label once, at Start.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Props.IAP
{
    public class IAPMetalValue : MonoBehaviour
    {
        public string IapName;
        public int NbMetal;
        public Text TextAmount;

        private void Start()
        {
            TextAmount.text = string.Format("{0}", NbMetal);
        }
    }
}

using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class AndroidIPhoneIcon : MonoBehaviour {
	public Sprite AndroidSprite;
	public Sprite IphoneSprite;

	private void Start () {
		Image image = GetComponent<Image>();
#if UNITY_IOS
		image.sprite = IphoneSprite;
#elif UNITY_ANDROID
		image.sprite = AndroidSprite;
#endif
	}
}

/*
 * Shows the sprites in order on this object's Image, one per Next call, then asks Navigation to
 * load a screen once they are used up.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class NextImage : MonoBehaviour {
    public Sprite[] NextSprites;

    Image _image;
    int _index;

    void Start() {
        _image = GetComponent<Image>();
    }

    public void Next() {
        // _index starts at 0, so with three sprites calls one to three show them, and the fourth
        // and any later call navigates away.
        if (_index < NextSprites.Length) {
            _image.sprite = NextSprites[_index];
            ++_index;
        } else {
            // The gun factory flag is checked before the weapons flag, and the menu loads only
            // when neither is set.
            if (Navigation.LoadGunFactoryOnMenuLoad) {
                Navigation.Instance.LoadGunFactory();
            } else if (Navigation.LoadWeaponsOnMenuLoad) {
                Navigation.Instance.LoadWeapons();
            } else {
                Navigation.Instance.LoadMenu();
            }
        }
    }
}

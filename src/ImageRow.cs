/*
 * Shows one sprite per image slot in a row, either at once or after hiding every slot until a
 * later fade-in. SetImages stores the sprites either way, and DisplaySprites fills the slots in
 * order.
 */
using Boomlagoon.JSON;
using UnityEngine;
using UnityEngine.UI;

public class ImageRow : MonoBehaviour
{
    public GameObject Container;
    public Image[] ImageContainers;

    public Sprite[] sprites;

    public void SetImages(Sprite[] images, bool waitForFadeIn)
    {
        sprites = images;
        if (waitForFadeIn)
        {
            // The sprites are kept but not shown, so every slot stays hidden.
            HideAll();
        }
        else
        {
            DisplaySprites();
        }
    }

    void DisplaySprites()
    {
        // Slots past the sprite count are cleared and hidden: with 3 slots and 2 sprites, slots 0
        // and 1 show and slot 2 is hidden.
        for (int i = 0; i < ImageContainers.Length; i++)
        {
            if (i < sprites.Length)
            {
                ImageContainers[i].sprite = sprites[i];
                ImageContainers[i].gameObject.SetActive(true);
            }
            else
            {
                ImageContainers[i].sprite = null;
                ImageContainers[i].gameObject.SetActive(false);
            }
        }
    }

    void HideAll()
    {
        foreach (var imageContainer in ImageContainers)
        {
            imageContainer.gameObject.SetActive(false);
        }
    }
}

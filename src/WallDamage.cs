/*
 * Shows the wall image that matches the current health band. SetHealth changes the sprite only
 * when health moves into a different band: 0 or less, 1 to 25, 26 to 50, 51 to 75, or 76 to 100.
 * GetSprite then picks, from that band's array, the sprite whose name contains the level
 * background name.
 */
using Assets.Props.Player;
using UnityEngine;
using UnityEngine.UI;
using System;

public class WallDamage : MonoBehaviour {

	public Image WallSprite;
	public Sprite[] Wall100;
	public Sprite[] Wall75;
	public Sprite[] Wall50;
	public Sprite[] Wall25;
	public Sprite[] Wall00;

	private string _levelTextureName = string.Empty;
	private int _currentHealth;

	#region <<< Unity callbacks

	private void Start () {
		_levelTextureName = WallSelector.LevelBackgroundTexture;
		// _currentHealth is still 0 when this runs, so the band check differs and the full-health
		// sprite is always set.
		SetHealth(100);
        _currentHealth = 100;
    }
	
	#endregion <<<

    #region <<< Class Specific

    public void SetHealth(int health)
    {
        // Example: going from 60 to 55 stays in the 51 to 75 band, so nothing changes; going from
        // 60 to 40 switches to a Wall50 sprite.
        if (health <= 0 && _currentHealth <= 0) return;
        else if (health <= 25 && _currentHealth <= 25 && health > 0 && _currentHealth > 0) return;
        else if (health <= 50 && _currentHealth <= 50 && health > 25 && _currentHealth > 25) return;
        else if (health <= 75 && _currentHealth <= 75 && health > 50 && _currentHealth > 50) return;
        else if (health <= 100 && _currentHealth <= 100 && health > 75 && _currentHealth > 75) return;

        // Health above 100 gets past these checks and makes GetSprite throw.
        WallSprite.sprite = GetSprite(_levelTextureName, health);
        _currentHealth = health;
    }

	private Sprite GetSprite(string textureName, int health)
	{
		Sprite[] spritesOfHealth;
        // The bands mirror the checks in SetHealth, and anything above 100 throws.
        if (health <= 0) spritesOfHealth = Wall00;
        else if (health <= 25) spritesOfHealth = Wall25;
        else if (health <= 50) spritesOfHealth = Wall50;
        else if (health <= 75) spritesOfHealth = Wall75;
        else if (health <= 100) spritesOfHealth = Wall100;
        else throw new UnityException("The value must be in the range 0 - 100");

        foreach (Sprite sprite in spritesOfHealth)
		{
			if(sprite.name.Contains(textureName))
				return sprite;
		}

		// Falls back to the band's first sprite when no name matches; an empty array throws here.
		return spritesOfHealth[0];
	}

	#endregion <<<

}

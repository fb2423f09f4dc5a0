using UnityEngine;

// The in-game HUD's ranged-weapon (shuriken) button: lit while a finger is on it.
public class GameScreenGUIComponent : MonoBehaviour {
	public UISprite rangedWeaponSprite;
	public string touchedSpriteName = "Shuriken_Button_Pressed";
	public string untouchedSpriteName = "Shuriken_Button";

	public void RangedWeaponGUITouched() {
		if (rangedWeaponSprite != null)
			rangedWeaponSprite.spriteName = touchedSpriteName;
	}

	public void RangedWeaponGUIUnTouched() {
		if (rangedWeaponSprite != null)
			rangedWeaponSprite.spriteName = untouchedSpriteName;
	}
}

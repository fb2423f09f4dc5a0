using UnityEngine;

// A menu button that the keyboard or a gamepad can choose and press through the MenuButtonHandler.
public class ButtonParent : MonoBehaviour {
	// Position among the buttons of the shown menu.
	protected int index;

	protected void OnStart() {
		Register();
	}

	protected void OnEnable() {
		Register();
	}

	private void Register() {
		GameObject handler = GameObject.FindWithTag("MENUBUTTONHANDLER");
		if (handler != null)
			handler.GetComponent<MenuButtonHandler>().AddButton(this, index);
	}

	public virtual void Pressed(bool isDown) {
	}
}

using UnityEngine;
using System.Collections.Generic;

// Keyboard and gamepad choice among the buttons of the shown menu, laid out in rows of rowSize:
// the arrows move the choice, Return (or the pad's first button) presses the chosen button.
public class MenuButtonHandler : MonoBehaviour
{
	public int rowSize = 1;

	private List<ButtonParent> buttons = new List<ButtonParent>();
	private List<int> indexes = new List<int>();
	private int selected = -1;

	public ButtonParent Selected
	{
		get { return selected >= 0 && selected < buttons.Count ? buttons[selected] : null; }
	}

	public void AddButton(ButtonParent button, int index)
	{
		int existing = buttons.IndexOf(button);
		if (existing >= 0 && indexes[existing] == index)
			return;
		if (existing >= 0)
		{
			buttons.RemoveAt(existing);
			indexes.RemoveAt(existing);
			if (selected > existing)
				selected--;
		}
		int at = indexes.FindLastIndex(i => i <= index) + 1;
		buttons.Insert(at, button);
		indexes.Insert(at, index);
		if (selected >= at)
			selected++;
	}

	public void SetInitialSelection()
	{
		selected = buttons.Count > 0 ? 0 : -1;
	}

	public void ClearControlIndexes()
	{
		buttons.Clear();
		indexes.Clear();
		selected = -1;
	}

	void Update()
	{
		for (int i = buttons.Count - 1; i >= 0; i--)
		{
			if (buttons[i] != null && buttons[i].gameObject.activeInHierarchy)
				continue;
			buttons.RemoveAt(i);
			indexes.RemoveAt(i);
			if (selected > i)
				selected--;
		}
		if (buttons.Count == 0)
			return;
		if (selected < 0 || selected >= buttons.Count)
			selected = 0;
		if (Input.GetKeyDown(KeyCode.RightArrow))
			Move(1);
		if (Input.GetKeyDown(KeyCode.LeftArrow))
			Move(-1);
		if (Input.GetKeyDown(KeyCode.DownArrow))
			Move(rowSize);
		if (Input.GetKeyDown(KeyCode.UpArrow))
			Move(-rowSize);
		if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.Joystick1Button0))
			buttons[selected].Pressed(true);
		if (Input.GetKeyUp(KeyCode.Return) || Input.GetKeyUp(KeyCode.Joystick1Button0))
			buttons[selected].Pressed(false);
	}

	private void Move(int step)
	{
		int next = selected + step;
		if (next >= 0 && next < buttons.Count)
			selected = next;
	}
}

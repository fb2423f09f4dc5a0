using UnityEngine;
using System.Collections.Generic;

public class GameLevelManager : MonoBehaviour
{
	// The chapters and their levels, in order.
	public List<WorldInfo> Worlds = new List<WorldInfo>();
	// Scene index of the main menu.
	public int MainMenuLevelNo = 1;
	// Scene index of the end-level scene; the levels just after it are always open.
	public int EndLevelNo = 3;
}

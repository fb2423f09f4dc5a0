using UnityEngine;

// The big "king" orb: collected, drawn to the player, counted and reset at checkpoints exactly as an OrbComponent
// (collected, OrbTriggered, IsTriggered, Reset). It is its own type so that prefabs can hold it and
// CheckpointUserComponent can snapshot it under its own name ("KingOrbComponent").
public class KingOrbComponent : OrbComponent
{
}

// Sound group ids of a SoundComponent, cast to int: SoundComponent.PlaySound((int)SFX.X, index).
public enum SFX
{
	SFX_ENV_WEAPON_DARK = 0		// punch trap: index 0 first move, index 1 second move (OnStartAnimationPunchingEnvWeapon)
}

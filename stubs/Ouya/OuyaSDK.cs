// Stand-in for the OUYA Unity SDK, written from the game's calls: this machine is no OUYA console
// and has no OUYA controller connected.
public static class OuyaSDK
{
	public static bool IsOUYA() { return false; }
}

/// <summary>
/// The player's state during a mission, shared by the HUD, the message box and the enemy banners.
/// </summary>
public static class Player {
	public static int lifeValue = 100;
	public static bool bGameOver = false;
	// Set while the player looks through the scope.
	public static bool bSight = false;
	public static bool bHide = false;
}

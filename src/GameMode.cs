/// <summary>
/// Level plays the map's levels in turn; Custom lets the player set the enemy count.
/// </summary>
public enum GameMode {
	Level,
	Custom
}

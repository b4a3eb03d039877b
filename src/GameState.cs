/// <summary>
/// Which screen the game is on; each screen's Update only reacts in its own state.
/// </summary>
public enum GameState {
	GAMEMENU,
	GAMESTORE,
	Playing
}

/// <summary>
/// Fixed keys and prices.
/// </summary>
public class Const {
	/// <summary>
	/// PlayerPrefs key of the saved game data (stars and gold).
	/// </summary>
	public const string CONST_DATA = "game_data";

	/// <summary>
	/// Hint prices in gold: a door hint is the cheapest, a way hint dearer, and the full solution
	/// costs HINT_ALL_MUL times the room's stars.
	/// </summary>
	public const int HINT_DOOR = 5;
	public const int HINT_WAY = 10;
	public const int HINT_ALL_MUL = 10;
}

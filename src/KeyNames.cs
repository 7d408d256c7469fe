/// <summary>
/// PlayerPrefs keys shared by the screens and the game scene.
/// </summary>
public static class KeyNames {

	// the tutorial was shown
	public const string FIRST_NORMAL_STONE = "FIRST_NORMAL_STONE";
	public const string FIRST_FRAGILE_STONE = "FIRST_FRAGILE_STONE";
	public const string FIRST_MOVING_STONE = "FIRST_MOVING_STONE";

	// 0 locked, 1 unlocked
	public const string STATUS_POWER_REDCAPE = "STATUS_POWER_REDCAPE";
	public const string STATUS_POWER_TIMER = "STATUS_POWER_TIMER";
	public const string STATUS_POWER_DOUBLESCORE = "STATUS_POWER_DOUBLESCORE";
	public const string STATUS_POWER_DOUBLECOIN = "STATUS_POWER_DOUBLECOIN";

	// boosters owned
	public const string COUNT_POWER_RED_CAPE = "COUNT_POWER_RED_CAPE";
	public const string COUNT_POWER_TIMER = "COUNT_POWER_TIMER";
	public const string COUNT_POWER_DOUBLE_SCORE = "COUNT_POWER_DOUBLE_SCORE";
	public const string COUNT_POWER_DOUBLE_COIN = "COUNT_POWER_DOUBLE_COIN";

	// boosters checked for the next run
	public const string USE_REDCAPE = "USE_REDCAPE";
	public const string USE_TIMER = "USE_TIMER";
	public const string USE_DOUBLESCORE = "USE_DOUBLESCORE";
	public const string USE_DOUBLECOIN = "USE_DOUBLECOIN";

	public const string SUM_COIN = "SUM_COIN";
	public const string SUM_DIAMOND = "SUM_DIAMOND";
}

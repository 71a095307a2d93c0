/// <summary>
/// State shared across scenes, and the names of the PlayerPrefs keys.
/// </summary>
public static class GameConstants {

	public static int activeLevel, activeAmb, activeHeli, activeGun;
	public static int rateUsCount = 1;

	public static bool rewardVideoCheck, firstObjectiveCleared, secondObjectiveCleared, isSirenOn, oneTimeCheck, isGameCompleted, pauseCheck, mainMenuCheck;

	public const string skipAll = "skipAll", currency = "currency";
	public const string amb1 = "amb1", amb2 = "amb2", amb3 = "amb3", heli1 = "heli1", heli2 = "heli2";

	public const string RateUsLink = "https://play.google.com/store/apps/details?id=com.example.ambulancerescue";
}

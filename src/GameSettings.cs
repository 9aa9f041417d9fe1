/*
 * Holds shared names and values as static fields: the menu scene name, tag strings, store and
 * more-games URLs for each platform, three key strings and an ads interval. The fields are static
 * but neither const nor readonly, so any code can reassign them at runtime.
 */
using UnityEngine;

public static class GameSettings{

	public static string MENU_SCENE = "MenuScene";

	public static string PROJECTILE_TAG = "Projectile";
	public static string OBSTACLE_TAG = "Obstacle";
	public static string GROUND_TAG = "Ground";

	public static string URL_ANDROID_GAME = "www.google.com";
	public static string URL_IOS_GAME = "www.google.com";
	public static string URL_WP_GAME = "www.google.com";
	public static string URL_WINDOWS_GAME = "www.google.com";
	public static string URL_WEBGL_GAME = "wwww.google.com";
	public static string URL_MAC_GAME = "www.google.com";


	public static string URL_ANDROID_MORE_GAMES = "http://www.google.com";
	public static string URL_IOS_MORE_GAMES = "http://www.google.com";
	public static string URL_WP_MORE_GAMES = "http://www.google.com";
	public static string URL_WEBGL_MORE_GAMES = "http://www.google.com";
	public static string URL_MAC_MORE_GAMES = "http://www.google.com";
	public static string URL_WINDOWS_MORE_GAMES = "http://www.google.com";

	public static string LEVEL_DATA_PP = "LEVEL_DATA_PP";
	public static string SOUND_STATE_PP = "SOUND_STATE_PP";
	public static string PLAYER_STATS_PP = "PLAYER_STATS_PP";

	/// <summary>
	/// Kept apart from GamePreferences.SHOW_ADS_AFTER_NUMBER_OF_GAMES, whose default is 5; changing
	/// one leaves the other as it is.
	/// </summary>
	public static int SHOW_ADS_AFTER_NUMBER_OF_GAMES = 3;
}

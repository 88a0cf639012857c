/*
 * Static strings that describe the game: its identity, store-style details such as genre and age
 * rating, a long description, a version string, and web and social links. They are public and
 * static, so any code can read them without an instance and can also reassign them at run time.
 */
using UnityEngine;

public class GameInfoData : MonoBehaviour 
{
	public static string gameName = "Hop Hop Away: The Evol Circus";
	public static string gameDeveloper = "Maple Lantern Studio";
	public static string gamePlatforms = "iOS , Android";
	public static string gameReleaseDate = "July 2015";
	public static string gameGenre = "Puzzle" ;
	public static string gameMode = "Single Player" ;
	public static string gameAgeRating = "Everyone , 7" ;
	public static string gameDescription = "Hop Hop Away is a puzzle action game, about the abused bunnies living in the EVOL circus. Help them escape the circus, away from the Ring Master. Take them on a journey through different environments to get to the Happy Farm. Be a rockstar or a ballerina!";
	public static string gameVersionNumber = "1.0.0";
	public static string gameWesbite = "http://maplelantern.example/" ;
	public static string FbLink = "https://www.facebook.com/maplelanternstudio";
	public static string TwitterLink = "https://twitter.com/MapleLanternStudio";
}

using UnityEngine;

public class WorldLevelManager : MonoBehaviour
{
  
    /// <summary>
    /// The world (0 to 4, 4 being the mini games) of a build index, counted through myLevelSizes
    /// from level 1. Any other index, including 0 and negatives, falls back to 0.
    /// </summary>
    public static int WhatsCurrentWorld(int levelIndex)
    {
        int last = 0;
        for (int world = 0; world < myLevelSizes.Length; world++)
        {
            last += myLevelSizes[world];
            if (levelIndex > 0 && levelIndex <= last)
                return world;
        }
        return 0;
    }

    /// <summary>
    /// worldNumber must be 0 to 4, or the array lookup throws IndexOutOfRangeException.
    /// </summary>
    public static int WhatsWorldLevelSize(int worldNumber)
    {
        return myLevelSizes[worldNumber];
    }

    // The build order: worlds of 13, 15, 17 and 19 levels (each ending with its boss), then the mini games.
    public static int[] myLevelSizes = new int[] { 13, 15, 17, 19, 9 };

    public static string world01Name = "Circus";
    public static string world02Name = "City";
    public static string world03Name = "Forest";
    public static string world04Name = "Happy Farm";
    //MINI GAME NAMES
    public static string MG01Name = "Feed Me";
    public static string MG02Name = "Ticket Slasher";
    public static string MG03Name = "Whack Crocs";
    public static string MG04Name = "Honk Away";
    public static string MG05Name = "Whipped Bunny";
    public static string MG06Name = "Key Master";
    public static string MG07Name = "Bugs Swatter";
    public static string MG08Name = "Fruit Thrower";
}

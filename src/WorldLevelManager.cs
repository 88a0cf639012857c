using UnityEngine;

public class WorldLevelManager : MonoBehaviour
{
  
    /// <summary>
    /// Levels 1 to 20 map to world 0 and 21 to 28 to world 4. Any other index, including 0 and
    /// negatives, falls back to 0.
    /// </summary>
    public static int WhatsCurrentWorld(int levelIndex)
    {
       
         if (levelIndex > 0 && levelIndex < 21 )
            return 0;

         if (levelIndex > 20 && levelIndex < 29)
        {
            return 4;
        }
        return 0;
    }

    /// <summary>
    /// worldNumber must be 0 to 4, or the array lookup throws IndexOutOfRangeException.
    /// </summary>
    public static int WhatsWorldLevelSize(int worldNumber)
    {
        int size = myLevelSizes[worldNumber];
        return size;
    }

    public static int[] myLevelSizes = new int[] { 19, 19, 19, 19, 10 };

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

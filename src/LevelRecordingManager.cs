/*
 * Builds display text for the loaded scene: a world name and a level number within that world,
 * both derived from the scene's build index through WorldLevelManager, plus the score held in
 * levelScore. Losing, exiting or restarting a level each route to StopRecording. The static fields
 * are shared by every instance and persist across scene loads.
 */
using UnityEngine;

public class LevelRecordingManager : MonoBehaviour {

    private static bool recordingSupported;

    private static bool systemReady = false;
    /// <summary>
    /// Public so the inspector or other scripts can set it; GetLevelScore returns it unchanged.
    /// </summary>
    public int levelScore;
    public bool recordThisScene = true;

    void Start()
    {
      
    }

    private void StartRecordingProcedure()
    {
    }

    private void OnReadyForRecording(bool ready)
    {
    }

    private void StopRecording()
    {
    }

    private void OnLevelComplete()
    {
    }

    private void OnLevelLost()
    {   

        StopRecording();
    }

    private void OnLevelExit()
    {
        
        StopRecording();
    }

    private void OnLevelRestart()
    {
        StopRecording();
    }

    private string GetWorldName()
    {
        // The build index of the loaded scene serves as the global level number that
        // WhatsCurrentWorld maps to a world index.
        int levelNumber = Application.loadedLevel;
        int currentWorld = WorldLevelManager.WhatsCurrentWorld(levelNumber);
       
        if (currentWorld == 0)
        {
            return WorldLevelManager.world01Name;
           
        }
        else if (currentWorld == 1)
        {
            return WorldLevelManager.world02Name;
        }
        else if (currentWorld == 2)
        {
            return WorldLevelManager.world03Name;
        }
        else if (currentWorld == 3)
        {
            return WorldLevelManager.world04Name;
        }
        else if (currentWorld == 4)
        {
            // World index 4 has no single name: only build indices 65 through 71 get a "Secret
            // Level - " prefix with their own name.
            if (levelNumber == 65)
            {
                return "Secret Level - " + WorldLevelManager.MG01Name;
            }
            else if (levelNumber == 66)
            {
                return "Secret Level - " + WorldLevelManager.MG02Name;
            }
            else if (levelNumber == 67)
            {
                return "Secret Level - " + WorldLevelManager.MG03Name;
            }
            else if (levelNumber == 68)
            {
                return "Secret Level - " + WorldLevelManager.MG04Name;
            }
            else if (levelNumber == 69)
            {
                return "Secret Level - " + WorldLevelManager.MG05Name;
            }
            else if (levelNumber == 70)
            {
                return "Secret Level - " + WorldLevelManager.MG06Name;
            }
            else if (levelNumber == 71)
            {
                return "Secret Level - " + WorldLevelManager.MG07Name;
            }
        }
        
            // Reached for any world index outside 0 to 4, or for world 4 with an index outside 65
            // to 71.
            return "Bazinga";
        
    }

    private string GetLevelNumber()
    {
        int levelNumber = Application.loadedLevel;

        // Each slot k ends up holding the summed sizes of worlds 0 through k, which is the last
        // global level number in world k.
        int[] highestForEachWorld = new int[5];

        highestForEachWorld[0] += WorldLevelManager.WhatsWorldLevelSize(0);
        highestForEachWorld[1] += WorldLevelManager.WhatsWorldLevelSize(0);
        highestForEachWorld[1] += WorldLevelManager.WhatsWorldLevelSize(1);
        highestForEachWorld[2] += WorldLevelManager.WhatsWorldLevelSize(0);
        highestForEachWorld[2] += WorldLevelManager.WhatsWorldLevelSize(1);
        highestForEachWorld[2] += WorldLevelManager.WhatsWorldLevelSize(2);
        highestForEachWorld[3] += WorldLevelManager.WhatsWorldLevelSize(0);
        highestForEachWorld[3] += WorldLevelManager.WhatsWorldLevelSize(1);
        highestForEachWorld[3] += WorldLevelManager.WhatsWorldLevelSize(2);
        highestForEachWorld[3] += WorldLevelManager.WhatsWorldLevelSize(3);
        highestForEachWorld[4] += WorldLevelManager.WhatsWorldLevelSize(0);
        highestForEachWorld[4] += WorldLevelManager.WhatsWorldLevelSize(1);
        highestForEachWorld[4] += WorldLevelManager.WhatsWorldLevelSize(2);
        highestForEachWorld[4] += WorldLevelManager.WhatsWorldLevelSize(3);
        highestForEachWorld[4] += WorldLevelManager.WhatsWorldLevelSize(4);

       
        // The first bracket containing the index wins, and subtracting the previous world's total
        // gives the local number; with sizes 16, 16, 16, 16, 16 the totals are 16, 32, 48, 64, 80,
        // and index 20 falls in world 1 as Level 4.
        if (levelNumber <= highestForEachWorld[0])
        {
           
            // Indices up to the first total, including 0, are shown without any offset.
            return "Level " + levelNumber;
        }
        else if (levelNumber > highestForEachWorld[0] && levelNumber <= highestForEachWorld[1])
        {
            
            levelNumber -= highestForEachWorld[0];
            return "Level " + levelNumber;
        }
        else if (levelNumber > highestForEachWorld[1] && levelNumber <= highestForEachWorld[2])
        {
            
            levelNumber -= highestForEachWorld[1];
            return "Level " + levelNumber;
        }
        else if (levelNumber > highestForEachWorld[2] && levelNumber <= highestForEachWorld[3])
        {
            
            levelNumber -= highestForEachWorld[2];
            return "Level " + levelNumber;
        }
        else if (levelNumber > highestForEachWorld[3] && levelNumber <= highestForEachWorld[4])
        {
            
            levelNumber -= highestForEachWorld[3];
            return "Level " + levelNumber;
        }
        else
        {
            // Indices above the total of all five worlds get the fallback text.
            return "Bazinga";
        }
    }

    private int GetLevelScore()
    {
        return levelScore;
    }
}

/*
 * Holds several small components that each mark the current level's tutorial complete. Each writes
 * 1 to an ObscuredPrefs key built from the loaded level index, inside a private method named for a
 * game event.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class TutorialCompleteOnAnimalsFreed : MonoBehaviour {
  private void OnAnimalsRescued() {
    // For loaded level 3 the key is tutorial_complete_3; writing it again keeps the value 1.
    ObscuredPrefs.SetInt("tutorial_complete_" + Application.loadedLevel, 1);
  }
}

public class TutorialCompleteOnDropLure : MonoBehaviour {
  private void DropLure() {
    ObscuredPrefs.SetInt("tutorial_complete_" + Application.loadedLevel, 1);
  }
}

public class TutorialCompleteOnEndDrag : MonoBehaviour {
  private void EndDrag() {
    ObscuredPrefs.SetInt("tutorial_complete_" + Application.loadedLevel, 1);
  }
}

public class TutorialCompleteOnSpawn : MonoBehaviour {
  private void Spawn() {
    ObscuredPrefs.SetInt("tutorial_complete_" + Application.loadedLevel, 1);
  }
}

public class TutorialCompleteOnStateChanged : MonoBehaviour {
  private void OnStateChanged() {
    ObscuredPrefs.SetInt("tutorial_complete_" + Application.loadedLevel, 1);
  }
}

public class TutorialCompleteOnSwitchActivated : MonoBehaviour {
  private void OnSwitchTriggered() {
    ObscuredPrefs.SetInt("tutorial_complete_" + Application.loadedLevel, 1);
  }
}

public class TutorialCompleteOnWallSpawn : MonoBehaviour {
  private void OnWallSpawn() {
    ObscuredPrefs.SetInt("tutorial_complete_" + Application.loadedLevel, 1);
  }
}

// Stand-in for HardCodeLab's TutorialMaster (the scene's script records which tutorial was started; shows no tutorial UI).
using UnityEngine;

namespace HardCodeLab.TutorialMaster
{
    public static class tutorial
    {
        public static void Start(TutorialMasterScript script, TutorialMasterEventsSystem events, int tutorialId, bool continueTutorial)
        {
            if (script != null) script.activeTutorial = tutorialId;
        }
    }
}

// The scene component holding the tutorials; tracks the running one.
public class TutorialMasterScript : MonoBehaviour
{
    public int activeTutorial = -1;
}

// The scene component that would raise the tutorial's events.
public class TutorialMasterEventsSystem : MonoBehaviour
{
}

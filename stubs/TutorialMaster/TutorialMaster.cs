// Stand-in for HardCodeLab's TutorialMaster (records which tutorial was started and from where; shows no tutorial UI).
using UnityEngine;

namespace HardCodeLab.TutorialMaster
{
    public static class tutorial
    {
        // Host-side record of the last Start call.
        public static TutorialMasterScript Current;
        public static TutorialMasterEventsSystem Events;
        public static int StartedId = -1;
        public static bool Continued;

        static tutorial() { Host.OnReset += () => { Current = null; Events = null; StartedId = -1; Continued = false; }; }

        public static void Start(TutorialMasterScript script, TutorialMasterEventsSystem events, int tutorialId, bool continueTutorial)
        {
            Current = script;
            Events = events;
            StartedId = tutorialId;
            Continued = continueTutorial;
            if (script != null) script.Begin(tutorialId, continueTutorial);
        }
    }
}

// The scene component holding the tutorials; tracks the running one and its step.
public class TutorialMasterScript : MonoBehaviour
{
    public int activeTutorial = -1;
    public int currentStep;

    public void Begin(int tutorialId, bool continueTutorial)
    {
        activeTutorial = tutorialId;
        if (!continueTutorial) currentStep = 0;
    }
}

// The scene component that would raise the tutorial's events.
public class TutorialMasterEventsSystem : MonoBehaviour
{
}

// Stand-in for Unity's engine enums (values as in Unity).
using System;

namespace UnityEngine
{
    /// <summary>
    /// Only a few members of each enum are defined here; Unity's enums have many more.
    /// </summary>
    public enum KeyCode { Escape = 27, Space = 32, F = 102, G = 103, RightArrow = 275, LeftArrow = 276 }

    public enum TouchPhase { Began, Moved, Ended = 3 }

    [Flags]
    public enum HideFlags { DontSave = 52, HideAndDontSave = 61 }

    public enum RenderTextureFormat { ARGB32 = 0, Default = 7 }

    public enum ForceMode { Force = 0, Impulse = 1 }

    public enum TextAnchor { UpperLeft = 0, MiddleCenter = 4 }

    public enum RuntimePlatform { IPhonePlayer = 8, Android = 11 }
}

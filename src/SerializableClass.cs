using System;

// Base of the game's plain data classes that Unity serializes (JsonUtility, inspector).
[Serializable]
public class SerializableClass
{
}

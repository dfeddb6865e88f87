/// <summary>
/// Declares no members of its own, so it holds only what SerializableClass defines.
/// </summary>
public class PlayerHighcore : SerializableClass {
}

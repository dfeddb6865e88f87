/// <summary>
/// Informantion about current bundle. 
/// Contains id and version information
/// </summary>
public static class CurrentBundle
{
    /// <summary>
    /// The version sub.
    /// </summary>
	static public readonly int versionSub = 0;

    /// <summary>
    /// The identifier.
    /// </summary>
	static public readonly string id = "com.cyrevex.roadsmash";

    /// <summary>
    /// The version.
    /// </summary>
	static public readonly string version = "1.5.00";

    /// <summary>
    /// The version int.
    /// </summary>
	static public readonly int versionInt = 1500;

    /// <summary>
    /// The version strong.
    /// </summary>
	static public readonly int versionStrong = 15;
}

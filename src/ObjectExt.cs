using UnityEngine;
/// <summary>
/// Variouse extensions for Unity engine classes and Object
/// </summary>
public static class ObjectExt
{
	/// <summary>
	/// Returns the specified source as it is.
	/// </summary>
	/// <param name="source">Source.</param>
	/// <typeparam name="T">The 1st type parameter.</typeparam>
	public static T Instantiate<T>(T source)
	{
		return source;
	}
}

using UnityEngine;

// Game-wide constants and the player's settings.
public static class Constants
{
	public enum ControllType
	{
		KEYS,
		TILT,
		WHEEL,
	}

	public enum CameraType
	{
		INCAR,
		OUTCAR,
	}

	// The player's settings, kept in PlayerPrefs (written by the settings screen).
	public static class Default
	{
		public const string ControllTypeKey = "control_type";
		public const string CameraTypeKey = "camera_type";

		public static ControllType controllType
		{
			get { return (ControllType)PlayerPrefs.GetInt(ControllTypeKey, (int)ControllType.KEYS); }
		}

		public static CameraType GameCameraSettings
		{
			get { return (CameraType)PlayerPrefs.GetInt(CameraTypeKey, (int)CameraType.INCAR); }
		}
	}

	public static class Scenes
	{
		public const string CarShop = "CarShop";

		// Scene names are written "CarShop" and "carShop" by the callers.
		public static bool IsInCarShop()
		{
			return string.Equals(Application.loadedLevelName, CarShop, System.StringComparison.OrdinalIgnoreCase);
		}
	}
}

// Ad network keys of one platform.
public class PlatformConfiguration
{
	public string admobVideoKey;
	public string appodealKey;
	public string unityAdsID;
}

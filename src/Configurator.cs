// Holds the configuration of the running platform (ad network keys).
public class Configurator
{
	static Configurator instance;

	public static Configurator Instance
	{
		get { return instance ?? (instance = new Configurator()); }
	}

	public PlatformConfiguration PlatformConfiguration { get; private set; }

	Configurator()
	{
		PlatformConfiguration = new PlatformConfiguration
		{
			unityAdsID = WellalorConfig.Get(WellalorConfig.GetUniqueKey("unity"), string.Empty),
			appodealKey = WellalorConfig.Get(WellalorConfig.GetUniqueKey("appodeal"), string.Empty),
			admobVideoKey = WellalorConfig.Get(WellalorConfig.GetUniqueKey("admobVideo"), string.Empty),
		};
	}
}

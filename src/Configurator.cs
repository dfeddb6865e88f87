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
		PlatformConfiguration = new PlatformConfiguration();
	}
}

// The lobby map; a race started from it runs the mission of the open pick.
public class LobbyMap : InstanceBehaviour
{
	// The open pick is the one the pick manager tracks as active.
	public UILobbyPick currentPick
	{
		get { return InstancePool.Get<UILobbyPickManager>().active; }
	}
}

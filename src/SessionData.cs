/// <summary>
/// What this run of the game remembers across scene loads, but not across restarts.
/// </summary>
public class SessionData : Manager<SessionData> {
	// The level just left by next or skip, for the map to go on from; -1 when none.
	public int autoPlayLevel = -1;
}

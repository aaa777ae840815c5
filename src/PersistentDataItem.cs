/// <summary>
/// Pairs a PersistentData component with its scene name and its saved entry.
/// </summary>
public class PersistentDataItem {
	public PersistentData target;
	public string sceneName;
	public PersistentDataEntry dto;

	public PersistentDataItem (PersistentData target, string sceneName, PersistentDataEntry dto) {
		this.target = target;
		this.sceneName = sceneName;
		this.dto = dto;
	}
}

/// <summary>
/// A PersistentData subclass with two sample fields that have defaults.
/// </summary>
public class PersistentDataTest : PersistentData {
	public string testData = "hej";
	public float testAmount = 2.0f;
}

/// <summary>
/// One level's progress as the progress events pass it.
/// </summary>
public class ProgressDto {
	public int id;
	public int progress;

	public ProgressDto (int id, int progress) {
		this.id = id;
		this.progress = progress;
	}
}

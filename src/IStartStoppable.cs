/// <summary>
/// An effect that can be started and stopped again.
/// </summary>
public interface IStartStoppable {
	void Start();
	void Stop();
}

/// <summary>
/// Only held as a field by PushAfterTime.
/// </summary>
public class Timer {
}

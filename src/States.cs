/// <summary>
/// A named state; subclasses list the names as constants.
/// </summary>
public class States {
	protected string _state;

	public bool isState(string state) {
		return _state == state;
	}

	public void setState(string state) {
		_state = state;
	}
}

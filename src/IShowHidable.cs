/// <summary>
/// A dialog part that animates itself in when the dialog opens.
/// </summary>
public interface IShowHidable {
	void Show();
}

/// <summary>
/// A manager with a platform part reached as native: the platform class derives from TNative, so
/// native is the manager itself.
/// </summary>
public class ManagerNative<TManager, TNative> : Manager<TManager> where TManager : ManagerNative<TManager, TNative> where TNative : class {
	public static TNative native;

	public override void Awake () {
		base.Awake();
		native = this as TNative;
	}
}

/*
 * Base for UI pieces. It raises onClosed when close runs and onDestroy when Unity destroys the
 * object, passing itself as the target. Overrides must call these bases to keep the events firing.
 */
using UnityEngine;

public abstract class UIComponent : MonoBehaviour
{
	public delegate void UIEvent(UIComponent target);
	
	public event UIEvent onClosed;
	public event UIEvent onDestroy;

	public virtual void close()
	{
		dispatchOnClosed();
	}

	public virtual void open(){}
	
	protected void dispatchOnClosed()
	{
		if(onClosed != null)
			onClosed(this);
	}
	
	public virtual void OnDestroy()
	{
		if(onDestroy != null)
			onDestroy(this);
	}
}

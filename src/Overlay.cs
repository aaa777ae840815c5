/*
 * Base class for the game's modal overlays. Awake records an analytics open event and finds the
 * child canvas, transition layer and dismiss button, and SetSorting stacks the overlay's canvases
 * above a starting order. open fades every child Graphic in and plays the transition; close stops
 * running tweens, fades out, and after hideTime fires onClosed and destroys the GameObject. The
 * private _isOpen flag makes open and close each act only once per state. Subclasses replace
 * animateOpen and animateClose to change the look while keeping this lifecycle.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Color = UnityEngine.Color;
using Object = System.Object;

public abstract class Overlay : UIComponent
{
    public delegate void OverlayEvent();

    public event OverlayEvent onDismiss;
    
    /// <summary>
    /// When true, SetSorting lifts the shared top canvas far above this overlay; otherwise that
    /// canvas goes just below it.
    /// </summary>
    public bool topMenuOverlay;
    protected ScreenTransition _transitionLayerRef;
    protected Canvas _canvasRef;
    public string id;
    public float showTime = 0.7f;
    public float hideTime = 0.6f;
    /// <summary>
    /// Graphics on this transform are left out of every fade and every tween kill.
    /// </summary>
    private FullscreenDismissOverlay _dismissButton;

    public virtual void Awake()
    {
        // The event name drops "Overlay" and "Clone" from the object name, so an instance named
        // "OverlayDead(Clone)" reports "overlay:open:Dead()".
        AnalyticsManager.script.trackEvent("overlay:open:" + gameObject.name.Replace("Overlay", string.Empty).Replace("Clone", string.Empty));
        
        _transitionLayerRef = GetComponentInChildren<ScreenTransition>();
        _canvasRef = GetComponentInChildren<Canvas>();
        _canvasRef.worldCamera = CameraUtils.findCameraByName("camera-ui");
        _dismissButton = GetComponentInChildren<FullscreenDismissOverlay>();
    }
    
    public void SetSorting(int startOrder)
    {
         // With startOrder 10, the canvas gets 11, the transition layer 10, each LayerSortingOrder
         // 10 plus its own startup offset, and the top canvas 110 or 9.
         _canvasRef.sortingOrder = startOrder + 1;
        LayerSortingOrder[] orders = GetComponentsInChildren<LayerSortingOrder>();
        foreach (LayerSortingOrder order in orders)
        {
            order.setSortingOrder(startOrder + order.startupSortingOrder);
        }

        if (null != _transitionLayerRef)
            _transitionLayerRef.SetSortingOrder(startOrder);

        if (topMenuOverlay)
        {
            UIBasicStats.script.topCanvas.SetSorting(startOrder + 100);
        }
        else
        {
            UIBasicStats.script.topCanvas.SetSorting(startOrder - 1);
        }
        
        // Runs last, after every sorting order above has been assigned.
        PutInFrontOfCanvas[] fronts = GetComponentsInChildren<PutInFrontOfCanvas>();
        foreach (PutInFrontOfCanvas front in fronts)
        {
            front.PlaceInFrontOfCanvas();
        }
    }

    private bool _isOpen = false;
    
    public override void open()
    {
        if (_isOpen) return;
        enabled = true;
        
        animateOpen();
        
        if (null != _transitionLayerRef)
        {
            _transitionLayerRef.goIn(showTime);
        }

        _isOpen = true;
    }

    public override void close()
    {
        // Once: a second close during the hide time would fire onClosed and Destroy again.
        if (!_isOpen) return;
        animateClose();
        
        if (null != _transitionLayerRef)
        {
            _transitionLayerRef.goOut(hideTime);
        }

        // _isOpen drops at once, so isOpen reports false while the fade-out is still playing.
        Invoke("AnimationOutDone", hideTime);
        _isOpen = false;
    }

    public bool isOpen()
    {
        return _isOpen;
    }

    /// <summary>
    /// Runs hideTime seconds after close; listeners hear onClosed before the GameObject is
    /// destroyed.
    /// </summary>
    private void AnimationOutDone()
    {
        dispatchOnClosed();
        Destroy(gameObject);
    }

    protected virtual void KillTweens()
    {
        Graphic[] graphics = GetComponentsInChildren<Graphic>();

        foreach (Graphic graphic in graphics)
        {
            if (null != _dismissButton && graphic.transform == _dismissButton.transform)
            {
                continue;
            }
            
            // Passing false stops the tweens where they are instead of jumping them to their end
            // values.
            graphic.DOKill(false);
        }
        
        DrawLineAnimated[] drawLines = GetComponentsInChildren<DrawLineAnimated>();

        foreach (var drawLine in drawLines)
        {
            drawLine.StopAnimation();
        }
    }

    public virtual void animateOpen()
    {
        Graphic[] graphics = GetComponentsInChildren<Graphic>();

        foreach (Graphic graphic in graphics)
        {
            Color c = graphic.color;
            // Every graphic, the dismiss button's included, starts transparent, but the dismiss
            // button is never faded back in, so it stays invisible.
            c.a = 0;
            graphic.color = c;
            
            if (null != _dismissButton && graphic.transform == _dismissButton.transform)
            {
                continue;
            }
            
            graphic.DOFade(1, showTime);
        }

        animateLinesIn();
    }
    
    public virtual void animateClose()
    {
        // Stops any open fade still running so it cannot compete with the fade-out below.
        KillTweens();

        Graphic[] graphics = GetComponentsInChildren<Graphic>();

        foreach (Graphic graphic in graphics)
        {
            if (null != _dismissButton && graphic.transform == _dismissButton.transform)
            {
                continue;
            }
            
            graphic.DOFade(0, hideTime);
        }

        ParticleSystem[] systems = GetComponentsInChildren<ParticleSystem>();
        
        foreach (ParticleSystem particleSystem in systems)
        {
            particleSystem.Stop();
            // Stopping lets live particles finish, and the tenfold playback speed makes them end
            // sooner.
            particleSystem.playbackSpeed *= 10;
        }
        animateLinesOut();
    }

    protected virtual void animateLinesIn()
    {
        DrawLineAnimated[] drawLines = GetComponentsInChildren<DrawLineAnimated>();

        foreach (var drawLine in drawLines)
        {
            drawLine.Show();
        }
    }
    
    protected virtual void animateLinesOut()
    {
        DrawLineAnimated[] drawLines = GetComponentsInChildren<DrawLineAnimated>();

        foreach (var drawLine in drawLines)
        {
            // Lines retract in 80% of the hide time, which is 0.48 seconds with the default 0.6.
            drawLine.hideSpeed = this.hideTime * 0.8f;
            drawLine.Hide();
        }
    }

    public virtual void DismissClicked()
    {
        // Listeners of onDismiss run before close starts the fade-out, and do not run at all once
        // the overlay is closing.
        if (!_isOpen) return;
        if(onDismiss != null)
            onDismiss();
        
        close();
    }
}

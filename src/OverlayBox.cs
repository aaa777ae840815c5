/*
 * Overlay variant that slides a content box in from above the screen and back out, instead of
 * fading its graphics. The box's designed position is captured in Awake and is the target of both
 * slides.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class OverlayBox : Overlay
{
    public Graphic contentBox;
    private Vector2 _startPos;
    
    public override void Awake()
    {
        // Captured before base Awake and before any tween moves the box.
        _startPos = contentBox.rectTransform.anchoredPosition;
        base.Awake();
    }

    /// <summary>
    /// In the editor, fills an empty contentBox from a descendant named "box".
    /// </summary>
    public virtual void OnValidate()
    {
        if (null == contentBox)
        {
            Transform trans = transform.FindRecursive("box");
            if (null != trans)
            {
                contentBox = trans.GetComponent<Graphic>();
            }
        }
    }

    public override void animateOpen()
    {
        // Starts the box Screen.height + 100 units above its resting y.
        contentBox.rectTransform.anchoredPosition = new Vector2(_startPos.x, _startPos.y + Screen.height + 100);
        
        // Takes 0.8 s with a Back overshoot of showTime*0.8 (0.56 by default), starting after
        // showTime*0.2 (0.14).
        contentBox.rectTransform.DOAnchorPos(_startPos, 0.8f).SetEase(Ease.OutBack, showTime * 0.8f).SetDelay(showTime * 0.2f);

        animateLinesIn();
    }
    
    public override void animateClose()
    {
        contentBox.rectTransform.DOKill(false);
        // Slides out in 0.36 s with a Back overshoot of 0.24 at the default hideTime of 0.6,
        // before the delayed destroy.
        contentBox.rectTransform.DOAnchorPos(new Vector2(_startPos.x, _startPos.y + Screen.height + 100), hideTime * 0.6f).SetEase(Ease.InBack, hideTime * 0.4f);

        animateLinesOut();
    }
}

/*
 * Alert confirmed by holding a ButtonHold. Each count tick pops a number near the screen centre,
 * and the alert text fades out while the button is held and back in on release. ConfirmClicked
 * raises onConfirm before closing.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;


public class OverlayHoldConfirm : OverlayAlert
{
    public event OverlayEvent onConfirm;
    public ButtonHold button;
    
    public override void Awake()
    {
        base.Awake();

        button.countEvent.AddListener(onCount);
        button.mouseDown.AddListener(hideText);
        button.mouseUp.AddListener(showText);
    }

    private void hideText()
    {
        // Fades over 0.2 s on the scaled clock, alpha included.
        content.CrossFadeColor(Color.clear, 0.2f, false, true);
    }

    private void showText()
    {
        content.CrossFadeColor(Color.white, 0.2f, false, true);
    }

    public override void OnDestroy()
    {
        button.holdClick.RemoveAllListeners();
        button.countEvent.RemoveAllListeners();
        button.mouseUp.RemoveAllListeners();
        button.mouseDown.RemoveAllListeners();
        base.OnDestroy();
    }

    public void SetConfirmText(string newText)
    {
        // Expects a direct child named "Text" that holds a Text component.
        button.transform.Find("Text").gameObject.GetComponent<Text>().text = newText;
    }
    
    private void onCount(int count)
    {
        TextEffectItem item = TextEffect.script.write(count.ToString(), TextEffect.script.item2);
        Vector2 worldPos = Vector2.zero;
        // The count number appears at world position (0, 0.2).
        worldPos.y = 0.2f;
        item.transform.position = worldPos;
    }

    public void ConfirmClicked()
    {
        if(onConfirm != null)
            onConfirm();
        
        close();
    }
}

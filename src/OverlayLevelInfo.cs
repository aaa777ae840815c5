/*
 * Pre-level dialog that shows a level's name, number, tip and objectives, and starts the level
 * when the player pays. Callers fill it through SetLevelId, SetObjectives and SetLevelDTO.
 * PayAndPlayLevel spends one stamina on paid levels and loads the level after a short delay, or
 * opens the energy dialog and tries again when that dialog closes with stamina. Once paid, the
 * dialog ignores close.
 */
using DG.Tweening;
using ElsaRex.Utilities;
using UnityEngine;
using UnityEngine.SocialPlatforms.Impl;
using UnityEngine.UI;

public class OverlayLevelInfo : Overlay
{
    public Text titleText;
    public Text levelNumberText;

    public ObjectivesUIPanel objectivesUI;
    public Button playButton;
    public Transform staminaTarget;

    private int _levelId;

    /// <summary>
    /// Latches on payment and then blocks close and any further PayAndPlayLevel call.
    /// </summary>
    private bool _hasPayedToPlay;
    public Text tip;

    private OverlayEnergy _overlayEnergy;
    
    public DrawLineAnimated[] topLines;
    public DrawLineAnimated[] bottomLines;

    private LevelInfoDTO _levelDTO;
    [SerializeField] private Sprite _freeSprite;

    
    private string[] genericTip = new string[]
    {
        "Be courageous",
        "You can't always complete all quests at once",
        "Dangerous paths hold higher rewards",
        "There is often more than one path",
        "Make sure illi lands on something",
        "Illi does not fear heights",
        "Solving quests can be tricky", 
    };
    
    public override void Awake()
    {
        base.Awake();
        
        // Every Image under the canvas and both texts start fully transparent, ready for the fades
        // in animateOpen.
        Image[] imgs = _canvasRef.GetComponentsInChildren<Image>();
        Color c = Color.white;
        c.a = 0;
        foreach (Image img in imgs)
        {
            img.color = c;
        }
        titleText.color = c;
        levelNumberText.color = c;
    }

    public override void close()
    {
        // Once paid, close does nothing, so the dialog stays up until the level loads.
        if(_hasPayedToPlay)
            return;
        
        base.close();
    }

    public override void OnDestroy()
    {
        if (_overlayEnergy != null)
        {
            _overlayEnergy.onClosed -= onEnergyOverlayClose;
        }
        base.OnDestroy();
    }

    public void SetLevelDTO(int levelNumber,LevelInfoDTO dto)
    {
        _levelDTO = dto;
        // Free levels hide the stamina cost marker and get the free play-button sprite below.
        if (_levelDTO.isFree)
        {
            staminaTarget.gameObject.SetActive(false);
        }
        
        titleText.text = _levelDTO.levelName;
        levelNumberText.text = levelNumber.ToString();
        SetTip(_levelDTO.tip);

        if (_levelDTO.isFree)
        {
            playButton.GetComponent<Image>().sprite = _freeSprite;
        }
    }

    private string GetRandomTip()
    {
        return genericTip[Random.Range(0, genericTip.Length)];
    }

    private void SetTip(string tipString)
    {
        // Only an exact empty string picks a generic tip; a null tip falls to the else branch and
        // yields "Tip: ".
        if(tipString == string.Empty)
            tip.text = "Tip: " + GetRandomTip();
        else
            tip.text = "Tip: " + tipString;
    }
    
    public void SetObjectives(ObjectiveCollection objectives)
    {
        // Uses _levelId, so SetLevelId must be called first.
        objectivesUI.UpdateObjectives(objectives, _levelId);
    }

    public void SetLevelId(int id)
    {
        _levelId = id;
    }

    public override void animateOpen()
    {
        // The texts fade in after 0.2 s and 0.3 s, and the play button's images after 0.3 s.
        levelNumberText.DOFade(1, showTime).SetDelay(0.2f);
        titleText.DOFade(1, showTime).SetDelay(0.3f);


        Image[] imgs = playButton.GetComponentsInChildren<Image>();
        foreach (Image img in imgs)
        {
            img.DOFade(1, showTime).SetDelay(0.3f);
        }

        foreach (DrawLineAnimated line in topLines)
        {
            // With the default showTime of 0.7, each line gets speed 1.05.
            line.speed = showTime * 1.5f;
            line.Show();
        }
        
        foreach (DrawLineAnimated line in bottomLines)
        {
            line.speed = showTime * 1.5f;
            line.Show();
        }
        
        objectivesUI.show(showTime, 0.4f);
    }

    public void PayAndPlayLevel()
    {
        Debug.Log("paying");
        // Ignores taps after payment and while the dialog is closed or closing.
        if (_hasPayedToPlay || !isOpen())
        {
            Debug.Log(_hasPayedToPlay);
            Debug.Log(!isOpen());
            return;
        }

        // A level that is not free costs one stamina; with none the energy dialog opens instead.
        if (_levelDTO.isFree || StaminaManager.script.HasStamina(1))
        {
            if (!_levelDTO.isFree)
                StaminaManager.script.useStamina(MathUtils.getForceFromAngle(Random.value*360f, Random.value*3f), 1);
            Debug.Log("Delayed Load");
            // Set before the delay so that repeated taps and close are blocked while waiting.
            _hasPayedToPlay = true;
            Invoke("delayedLevelLoad", 0.2f);
            return;
        }

        _overlayEnergy = OverlayManager.script.GetOverlay<OverlayEnergy>();
        _overlayEnergy.onClosed += onEnergyOverlayClose;
        OverlayManager.script.AddOverlay(_overlayEnergy);
    }

    private void onEnergyOverlayClose(UIComponent overlay)
    {
        _overlayEnergy.onClosed -= onEnergyOverlayClose;

        // Rechecked so that closing the dialog without energy does not reopen it.
        if (StaminaManager.script.HasStamina(1))
            PayAndPlayLevel();
    }

    void delayedLevelLoad()
    {
        
        // Loads by _levelId, so SetLevelId must have been called.
        ScreenManager.script.goToLevel(_levelId);
    }
}

/*
 * Drives the two horn lights and horn sprites from one tweened colour. The change methods tween
 * _tweenedColor with DOTween, and Update copies it every frame to the shared light material, the
 * glow sprites and the horn tips, adding alpha jitter while the lights are on. A coroutine
 * separately jitters the positions of the two detached lights. _colorChangesAllowed acts as a
 * lock: flashColor and Die set it so that other colour changes are ignored until a delayed call
 * clears it.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class HornLights : MonoBehaviour
{
    public Material lightMaterial;
    /// <summary>
    /// Index 0 is the resting colour and index 5 the death colour, so at least six entries are
    /// needed.
    /// </summary>
    public Color[] colors;

    [SerializeField] private CharacterBehaviour _character;
    private Entrance _entrance;

    public SpriteRenderer leftHornTip;
    public SpriteRenderer rightHornTip;
    public SpriteRenderer leftHornSpriteLight;
    public SpriteRenderer rightHornSpriteLight;
    public DynamicLight leftLight;
    public DynamicLight rightLight;
    private WorldOffsetFromPoint _leftOffset;
    private WorldOffsetFromPoint _rightOffset;
    public float flickerAmount = 0.1f;
    public float flickerTime = 0.2f;
    public float alphaFlicker = 0.02f;

    public float lightRadius = 10f;
    private float _lastLightRadius;

    private Color _tweenedColor = Color.clear;

    private bool _colorChangesAllowed = true;

    private bool _isOn = false;
    private bool _hornOpacity = true;
    
    // Use this for initialization
    public void Awake()
    {
        _leftOffset = leftLight.GetComponent<WorldOffsetFromPoint>();
        _rightOffset = rightLight.GetComponent<WorldOffsetFromPoint>();

        // Working on a copy keeps runtime colour changes off the shared material asset; both
        // lights share this copy.
        lightMaterial = new Material(lightMaterial);
        leftLight.LightMaterial = lightMaterial;
        rightLight.LightMaterial = lightMaterial;

        // Detached lights no longer follow this transform; their placement comes from the
        // WorldOffsetFromPoint components.
        leftLight.transform.parent = null;
        rightLight.transform.parent = null;

        _entrance = GameObject.FindWithTag("entrance").GetComponent<Entrance>();
        _entrance.onMaskableOutOfEntrance += returnToStartColor;

        // Zero duration makes the horns start fully transparent.
        turnOffHorns(0f);
    }

    private void UpdateLightRadius()
    {
        leftLight.LightRadius = lightRadius;
        rightLight.LightRadius = lightRadius;
    }

    public void Start()
    {
        StartCoroutine("flickerLights");

        leftLight.gameObject.SetActive(true);
        rightLight.gameObject.SetActive(true);
    }

    public void flashColor(int color)
    {
        changeToColor(color, 0.3f, true, Ease.OutQuad);

        _colorChangesAllowed = false;
        // The lock blocks other changes for the 0.3 s flash, and returnToStartColor lifts it and
        // eases back to colours[0].
        Invoke("returnToStartColor", 0.3f);
    }

    public void changeToColor(int color, float time = 0.3f, bool fullHornOpacity = true, Ease ease = Ease.OutQuad)
    {
        if (_colorChangesAllowed == false)
            return;

        // The flag is stored inverted: full opacity sets _hornOpacity false, which makes Update
        // force the tips' alpha to 1.
        _hornOpacity = !fullHornOpacity;

        // Tagging the tween with this lets CancelAllInvokesAndTweens kill it via
        // DOTween.Kill(this).
        DOTween.To(() => { return _tweenedColor; }, x => _tweenedColor = x, colors[color], time).SetEase(ease).SetTarget(this);

        _isOn = true;
    }

    public void changeToColor(Color color, float time = 0.3f, bool fullHornOpacity = true, Ease ease = Ease.OutQuad)
    {
        if (_colorChangesAllowed == false)
            return;

        _hornOpacity = !fullHornOpacity;

        DOTween.To(() => { return _tweenedColor; }, x => _tweenedColor = x, color, time).SetEase(ease).SetTarget(this);

        _isOn = true;
    }


    public void Die()
    {
        transform.parent = null;
        CancelAllInvokesAndTweens();
        changeToColor(5, 0.2f);


        _colorChangesAllowed = false;
        // The lock keeps other calls from overriding the death colour during its 0.2 s tween.
        Invoke("DieTurnOff", 0.2f);
    }

    public void DieTurnOff()
    {
        // Unlocks just long enough for turnOffHorns to start its fade, then relocks so no later
        // change applies after death.
        _colorChangesAllowed = true;
        turnOffHorns(0.2f);
        _colorChangesAllowed = false;
    }

    public void returnToStartColor()
    {
        _colorChangesAllowed = true;
        changeToColor(0, 0.2f);
        // Unsubscribing here makes the entrance event restore the colour at most once.
        _entrance.onMaskableOutOfEntrance -= returnToStartColor;
    }

    private void CancelAllInvokesAndTweens() 
    {
        CancelInvoke();
        DOTween.Kill(this);
    }

    public void turnOffHorns(float time = 0.2f)
    {
        CancelAllInvokesAndTweens();

        // Keeps the current hue and fades only alpha to zero; full opacity is off so the tips fade
        // along with the lights.
        var colorOff = new Color(_tweenedColor.r, _tweenedColor.g, _tweenedColor.b, 0);
        changeToColor(colorOff, time, false, Ease.InQuad);

        // Cleared after changeToColor, which sets it true, so Update stops the alpha jitter.
        _isOn = false;
    }

    public void Update()
    {

        var newColor = _tweenedColor;
        if (_isOn)
        {
            // With alpha 0.5 and alphaFlicker 0.02 the alpha lands between 0.48 and 0.52, clamped
            // to 0 to 1.
            float newAlpha = Random.Range(newColor.a - alphaFlicker, newColor.a + alphaFlicker);
            newAlpha = Mathf.Clamp01(newAlpha);
            newColor.a = newAlpha;
        }

        // The radius is pushed to the lights only when it changes; _lastLightRadius starts at 0,
        // so the first frame applies it.
        if (_lastLightRadius != lightRadius)
        {
            UpdateLightRadius();
            _lastLightRadius = lightRadius;
        }

        lightMaterial.color = newColor;

        leftHornSpriteLight.color = newColor;
        rightHornSpriteLight.color = newColor;

        if (!_hornOpacity)
        {
            newColor.a = 1f;
        }

        leftHornTip.color = newColor;
        rightHornTip.color = newColor;
    }

    IEnumerator flickerLights()
    {
        while (true)
        {
            // Each axis gets a random offset within half of flickerAmount either way, so 0.1 gives
            // about ±0.05, refreshed every flickerTime seconds.
            float leftFlickerX = Random.Range(-flickerAmount * 0.5f, flickerAmount * 0.5f);
            float leftFlickerY = Random.Range(-flickerAmount * 0.5f, flickerAmount * 0.5f);
            float rightFlickerX = Random.Range(-flickerAmount * 0.5f, flickerAmount * 0.5f);
            float rightFlickerY = Random.Range(-flickerAmount * 0.5f, flickerAmount * 0.5f);

            _leftOffset.offset = new Vector3(leftFlickerX, leftFlickerY);
            _rightOffset.offset = new Vector3(rightFlickerX, rightFlickerY);

            yield return new WaitForSeconds(flickerTime);
        }
    }
}

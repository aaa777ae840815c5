/*
 * Spells a string as a single burst of particles. Each character's sprite comes from TextEffect
 * and is scanned pixel by pixel, and each pixel with alpha above 0.5 emits one particle at its
 * scaled position. That particle gets random jitter, size, lifetime and x velocity. Start plays a
 * pop sound and schedules self-destruction after lifeTime.y, the largest lifetime a particle can
 * draw.
 */
using UnityEngine;
using System.Collections.Generic;

public class TextEffectItem : MonoBehaviour {
    [HideInInspector]
    public TextEffect textEffect;

    public string text = "pew";

    public float randomOffset = 0.02f;

    private Quaternion _zeroRotation;

    private ParticleSystem _particleSystem;

    [MinMaxSlider(0f, 10f)]
    public Vector2 lifeTime;

    [MinMaxSlider(0f, 2f)]
    public Vector2 startSize;

    [MinMaxSlider(-10f, 10f)]
    public Vector2 velX;

    [SerializeField]
    private float _pixelScaleValue = 0.08f;

    private float _width;
    /// <summary>
    /// Static, so it is shared by every instance; -1 means no pop has played yet.
    /// </summary>
    public static int lastPlayedPop = -1;

    public void Start ()
    {
        if (textEffect == null) textEffect = TextEffect.script;
        _particleSystem = gameObject.GetComponent<ParticleSystem>();

        writeSentence();

        PlayPopSound();
        Invoke("remove", lifeTime.y);
    }

    void PlayPopSound()
    {
        // Example: if pop 1 played last, only 2 remains and is chosen. On the first call both are
        // candidates, and Random.Range with ints excludes its upper bound.
        List<int> popNums = new List<int>() {1, 2};
        // don't play the same sound as last time
        if (lastPlayedPop != -1) popNums.Remove(lastPlayedPop);
        var rand = Random.Range(0, popNums.Count);
        lastPlayedPop = popNums[rand];
        SoundEffects.script.play("pop-" + lastPlayedPop, -1f, true, 1f);
    }

    void remove()
    {
        Destroy(gameObject);
    }

    void writeSentence()
    {
        // Empty text emits nothing and leaves the width at zero.
        if (text == null || text == string.Empty) return;
        var sprites = textEffect.getSentenceSprites(text.ToLower());

        var length = sprites.Length;
        var accumulatedOffset = 0;
        for (int i = 0; i < length; i++)
        {
            var sprite = sprites[i];
            writeLetter(accumulatedOffset, sprite);
            // Each letter advances by its rounded sprite width plus a 2-pixel gap. For widths 5
            // and 6, the letters start at 0 and 7 and the total is 15, giving a width of 15 × 0.08
            // = 1.2 units, trailing gap included.
            accumulatedOffset += Mathf.RoundToInt(sprite.rect.width);
            accumulatedOffset += 2;
        }

        _width = accumulatedOffset*_pixelScaleValue;
    }

    public float getWidth()
    {
        return _width;
    }

    void writeLetter(int offset, Sprite sprite)
    {
        var tex = sprite.texture;
        int xMax = (int)(sprite.rect.x + sprite.rect.width);
        int yMax = (int)(sprite.rect.y + sprite.rect.height);

        // Coordinates are taken relative to the sprite rect, so the letter's place in its atlas
        // does not matter. y counts up from the sprite's bottom row. GetPixel needs a readable
        // texture.
        for (int y = (int)sprite.rect.y; y < yMax; y++)
        {
            for (int x = (int)sprite.rect.x; x < xMax; x++)
            {
                Color pixel = tex.GetPixel(x,y);
                if (pixel.a > 0.5f) createParticle(offset + x - (int)sprite.rect.x, (y - (int)sprite.rect.y));
            }
        }
    }

    void createParticle(int x, int y)
    {
        // Positions lie on z = 0, jittered by up to ±randomOffset. Size and lifetime are drawn
        // from the slider ranges, and the colour is the system's start colour.
        _particleSystem.Emit(
            new Vector3(x*_pixelScaleValue + Random.Range(-randomOffset, randomOffset), y*_pixelScaleValue + Random.Range(-randomOffset, randomOffset), 0),
            new Vector3(Random.Range(velX.x, velX.y), 0, 0),
            Random.Range(startSize.x, startSize.y),
            Random.Range(lifeTime.x, lifeTime.y),
            _particleSystem.startColor);
    }
}

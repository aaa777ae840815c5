/*
 * Spells a string as a steady stream of particles. At Start it scans the sprite of each character
 * from TextEffect once, storing every pixel with alpha above 0.5. Update then emits particles from
 * randomly chosen stored pixels, at 2.5 per stored pixel per second by default. hide stops new
 * emission and returns the longest particle lifetime, so a caller can wait for the stream to die
 * out.
 */
using UnityEngine;
using System.Collections.Generic;

public class TextEffectItemContinous : MonoBehaviour {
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

    [SerializeField]
    private float _spawnPerPerPixelPerSecond = 2.5f;
    private float _spawnPerSecond;

    /// <summary>
    /// Not serialized, so the pixel-to-unit scale is fixed at 0.08.
    /// </summary>
    private float _pixelScaleValue = 0.08f;

    [SerializeField]
    private Vector2 _velX;
    private float _width;

    private List<Vector2> _positions = new List<Vector2>();
    /// <summary>
    /// Seconds not yet turned into particles, carried between frames so fractional spawns are not
    /// lost.
    /// </summary>
    private float _unUsedTime;
    private bool _started = true;

    public void Start ()
    {
        if (textEffect == null) textEffect = TextEffect.script;
        _particleSystem = gameObject.GetComponent<ParticleSystem>();

        collectSentenceData();
    }

    public float hide()
    {
        _started = false;
        // lifeTime.y is the upper bound of the particle lifetime range, so after this many seconds
        // every emitted particle is gone.
        return lifeTime.y;
    }

    void collectSentenceData()
    {
        // With no text, no positions are stored and the spawn rate stays zero, so Update never
        // emits.
        if (text == null || text == string.Empty) return;

        var sprites = textEffect.getSentenceSprites(text.ToLower());

        var length = sprites.Length;
        var accumulatedOffset = 0;
        for (int i = 0; i < length; i++)
        {
            var sprite = sprites[i];
            addSentenceData(accumulatedOffset, sprite);
            accumulatedOffset += Mathf.RoundToInt(sprite.rect.width);
            accumulatedOffset += 2;
        }
        _width = accumulatedOffset*_pixelScaleValue;
    }

    void addSentenceData(int offset, Sprite sprite)
    {
        var tex = sprite.texture;
        int xMax = (int)(sprite.rect.x + sprite.rect.width);
        int yMax = (int)(sprite.rect.y + sprite.rect.height);

        for (int y = (int)sprite.rect.y; y < yMax; y++)
        {
            for (int x = (int)sprite.rect.x; x < xMax; x++)
            {
                Color pixel = tex.GetPixel(x,y);
                if (pixel.a > 0.5f) _positions.Add(new Vector2(offset + x - (int)sprite.rect.x, (y - (int)sprite.rect.y)));
            }
        }

        // This is recomputed after each letter, so the final value covers all letters. For
        // example, 100 lit pixels give 250 particles per second.
        _spawnPerSecond = _positions.Count*_spawnPerPerPixelPerSecond;
    }

    void Update()
    {
        if (!_started) return;
        _unUsedTime += Time.deltaTime;
        // Example: at 250 per second with 0.01 s of accumulated time, 2.5 floors to 2 particles.
        // Each one subtracts 0.004 s, leaving 0.002 s for the next frame.
        var particlesToSpawn = Mathf.FloorToInt(_unUsedTime*_spawnPerSecond);
        for (int i = 0; i < particlesToSpawn; i++)
        {
            _unUsedTime -= 1f/_spawnPerSecond;
            // Random.value can return exactly 1, and Min then keeps the index within the list.
            var index = Mathf.Min(Mathf.FloorToInt(_positions.Count*Random.value), _positions.Count - 1);
            createParticle(_positions[index]);
        }
    }

    public float getWidth()
    {
        return _width;
    }

    void createParticle(Vector2 pos)
    {
        // Uses the same placement as the one-shot version, but the x-velocity range comes from the
        // serialized _velX.
        _particleSystem.Emit(
            new Vector3(pos.x*_pixelScaleValue + Random.Range(-randomOffset, randomOffset), pos.y*_pixelScaleValue + Random.Range(-randomOffset, randomOffset), 0),
            new Vector3(Random.Range(_velX.x, _velX.y), 0, 0),
            Random.Range(startSize.x, startSize.y),
            Random.Range(lifeTime.x, lifeTime.y),
            _particleSystem.startColor);
    }
}

/*
 * Animates a collectible pickup with DOTween: an idle spin, a hover highlight, and a collect
 * sequence. Awake finds the child transforms "Artifact", "Particles" and "Artifact/Outline", hides
 * the outline and gives the artifact a random orientation. HighlightPickup flashes the outline and
 * bursts particles, and ResetOutline restores the outline when the fade completes. Pickup sets
 * _pickedUp, which stops the spin in Update and blocks further highlights. It then scales and
 * rotates the artifact and later calls showOutline, which swaps the artifact for an outline that
 * spreads out and fades.
 */
using UnityEngine;
using DG.Tweening;

public class PickupAnimation : MonoBehaviour {
    #region Fields
    private Transform _particleSystem, _artifact, _outline;
    private Material _outlineMat;

    private bool _pickedUp;
    #endregion

    #region Settings
    [SerializeField]
    private float totalCollectAnimationTime = 0.7f;
    [SerializeField]
    private float rotateSpeed = 30.0f;
    #endregion

    void Awake()
    {
        _artifact = transform.Find("Artifact");
        _particleSystem = transform.Find("Particles");
        _outline = _artifact.Find("Outline");
        CloneOutlineMaterial();
        _outline.gameObject.SetActive(false);

        _artifact.localRotation = Quaternion.Euler(Random.Range(0, 360.0f), Random.Range(0, 360.0f), Random.Range(0, 360.0f));
        // Translate uses local space by default, so this moves the whole pickup one unit against
        // its own forward axis.
        transform.Translate(Vector3.forward * -1.0f);
    }

    /// <summary>
    /// Every MeshRenderer under the outline gets the outline's own material instance, so one
    /// DOColor tween on _outlineMat fades all of them together.
    /// </summary>
    void CloneOutlineMaterial()
    {
        _outlineMat = _outline.gameObject.GetComponent<Renderer>().material;
        var childRenderers = _outline.GetComponentsInChildren<MeshRenderer>();

        foreach (var renderer in childRenderers) renderer.material = _outlineMat;
    }

    public void HighlightPickup()
    {
        if (!_pickedUp)
        {
            FlashOutline();
            _particleSystem.GetComponent<ParticleSystem>().Emit(12);
        }
    }

    public void Pickup()
    {
        // With the default 0.7 s, the artifact grows to 1.5 over 0.35 s, then shrinks to zero from
        // 0.7 s to 1.05 s.
        _artifact.DOScale(1.5f, totalCollectAnimationTime * 0.5f).SetEase(Ease.OutBack);
        _artifact.DOScale(0.0f, totalCollectAnimationTime * 0.5f).SetDelay(totalCollectAnimationTime);

        var r = Random.Range(180.0f, 360.0f);
        var theta = Random.Range(180.0f, 360.0f);
        var phi = Random.Range(180.0f, 360.0f);
        _artifact.DORotate(new Vector3(r, theta, phi), totalCollectAnimationTime * 0.7f, RotateMode.LocalAxisAdd).SetEase(Ease.OutCirc);

        // Invoke looks the method up by its name string, so renaming showOutline breaks this
        // silently. It fires at 0.49 s, when the rotation ends.
        Invoke("showOutline", totalCollectAnimationTime * 0.7f);

        _pickedUp = true;
    }

    void FlashOutline()
    {
        _outline.gameObject.SetActive(true);
        _outline.localScale = Vector3.one * 1.05f;
        _outlineMat.DOColor(new Color(1, 1, 1, 0), totalCollectAnimationTime * 0.7f)
            .SetDelay(totalCollectAnimationTime * 0.15f)
            .OnComplete(ResetOutline);
    }

    /// <summary>
    /// Runs when the flash fade completes. It puts back the opaque white and unit scale that
    /// FlashOutline changed, so the next flash starts from the same state.
    /// </summary>
    void ResetOutline()
    {
        _outlineMat.color = Color.white;
        _outline.localScale = Vector3.one;
        // The particle system restarts only while the pickup is still collectable.
        if (!_pickedUp) _particleSystem.GetComponent<ParticleSystem>().Play();
        _outline.gameObject.SetActive(false);
    }

    void showOutline()
    {
        _artifact.gameObject.SetActive(false);
        _outline.gameObject.SetActive(true);
        // The outline is a child of the artifact that was just deactivated, so it has to move
        // under the root before it can be visible. Setting parent keeps its world position.
        _outline.parent = transform;
        _outline.DOScale(2.0f, totalCollectAnimationTime * 0.5f).SetEase(Ease.OutBack);

        // GetComponentsInChildren also returns the outline's own transform. Only the first four
        // entries get a move: 0.15 along +x, +z, −z or −x in their parent's space.
        var children = _outline.GetComponentsInChildren<Transform>();
        var index = 0;
        foreach (var t in children)
        {
            var move = Vector3.zero;
            switch (index)
            {
                case 0:
                    move.x = 0.15f;
                    break;
                case 1:
                    move.z = 0.15f;
                    break;
                case 2:
                    move.z = -0.15f;
                    break;
                case 3:
                    move.x = -0.15f;
                    break;
            }
            if (index <= 3) t.DOLocalMove(move, totalCollectAnimationTime).SetEase(Ease.OutCirc);
            index++;
        }
        _outlineMat.DOColor(new Color(1, 1, 1, 0), totalCollectAnimationTime * 0.5f)
            .SetDelay(totalCollectAnimationTime * 0.15f);
        _particleSystem.GetComponent<ParticleSystem>().Stop();
    }

    void Update()
    {
        if (!_pickedUp)
        {
            // With rotateSpeed 30, the artifact turns 15, 30 and 6 degrees per second about x, y
            // and z. The particles turn 18 degrees per second about z.
            _artifact.Rotate(new Vector3(0.5f, 1.0f, 0.2f) * Time.deltaTime * rotateSpeed);
            _particleSystem.Rotate(new Vector3(0, 0, 0.2f) * Time.deltaTime * rotateSpeed * 3.0f);
        }
    }
}

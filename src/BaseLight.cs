/*
 * Switches a lamp between OnMaterial and OffMaterial while enabling or hiding the renderer of its
 * child named Light, all through the LightIsOn setter. Flash lights it for half a second and
 * FlashQuick for a quarter second. StrobeFlash blinks it five times.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(Renderer))]
public class BaseLight : GameBehaviour
{
    private const int NumStrobeFlashes = 5;

    public Material OffMaterial;
    public Material OnMaterial;

    private Renderer _light;
    private bool _lightIsOn = false;
    private Renderer _renderer;

    public bool LightIsOn
    {
        get { return _lightIsOn; }
        set {
            _lightIsOn = value;

            _renderer.material = value ? OnMaterial : OffMaterial;
            _light.enabled = value;
        }
    }

    protected override void OnAwake()
    {
        _renderer = renderer;
        // The child named Light must exist when OnAwake runs, because setting LightIsOn just below
        // uses it at once.
        _light = transform.FindChild("Light").gameObject.renderer;

        LightIsOn = false;
    }

    public void StrobeFlash()
    {
        StartCoroutine( DoStrobeFlash() );
    }

    private IEnumerator DoStrobeFlash()
    {
        // Each cycle is 0.1 s on and 0.1 s off, so five cycles last about one second.
        for(int i = 0; i < NumStrobeFlashes; i++)
        {
            LightIsOn = true;
            yield return GlWaitForSeconds(0.1f);

            LightIsOn = false;
            yield return GlWaitForSeconds(0.1f);
        }
    }

    private IEnumerator DoFlash(float flashTime)
    {
        LightIsOn = true;
        yield return GlWaitForSeconds(flashTime);

        LightIsOn = false;
    }

    public void Flash()
    {
        StartCoroutine( DoFlash(0.5f) );
    }

    public void FlashQuick()
    {
        StartCoroutine( DoFlash(0.25f) );
    }
}

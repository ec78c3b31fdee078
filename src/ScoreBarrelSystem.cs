using UnityEngine;

/// <summary>
/// A row of ScoreBarrels showing a number or a clock. Barrel 0 holds the lowest digit.
/// </summary>
public class ScoreBarrelSystem : GameBehaviour
{
    /// <summary>
    /// Capped at 8 digits so _maxValue stays within int range: 99,999,999.
    /// </summary>
    const int MaxNumBarrels = 8; // X Max barrels so we can properly calculate value
    const int SecondsInAMinute = 60;
    const int MinutesInAnHour = 60;
    const int SecondsInAnHour = SecondsInAMinute * MinutesInAnHour;

    #region Data Members

    public GameObject BarrelPrefab;
    public float HorizontalSpacing = 1f;
    public int NumBarrels = 3;
    public float Speed = 100f;
    public bool IsClock; // X This is used if the data mest to be shown here is a clock, show it correctly
    
    ScoreBarrel[] _barrels;
    int _maxValue;
    bool _runBackwards;
    bool _runToClosest;
    int _value; // Current value

    #endregion

    #region Methods

    public int Value
    {
        get
        {
            return _value;
        }
        set
        {
            if(value == _value)
            {
                return;
            }
            _value = value;
            SetValue(value);
        }
    }

    public bool RunBackwards
    {
        get
        {
            return _runBackwards;
        }
        set
        {
            _runBackwards = value;
            foreach (ScoreBarrel sb in _barrels)
            {
                sb.RunBackwards = value;
            }
        }
    }

    public bool RunToClosest
    {
        get
        {
            return _runToClosest;
        }
        set
        {
            _runToClosest = value;
            foreach (ScoreBarrel sb in _barrels)
            {
                sb.RunToClosest = value;
            }
        }
    }

    protected override void OnAwake()
    {
        // Clamped to between 1 and 8 barrels. A row of 3 barrels gives a _maxValue of 999.
        NumBarrels = Mathf.Clamp(NumBarrels, 1, MaxNumBarrels);
        _barrels = new ScoreBarrel[NumBarrels];
        float barrelPivot = NumBarrels / 2f;
        _maxValue = 1;
        for (int i = 0; i < NumBarrels; ++i)
        {
            // Barrels are laid out along -right, from the lowest digit outward, centred on this
            // transform.
            Vector3 position = transform.position + ((i - barrelPivot) * -transform.right * HorizontalSpacing);
            position -= transform.right * 0.5f * HorizontalSpacing;
            GameObject instantiated = (GameObject)Instantiate(BarrelPrefab, position, transform.rotation);
            instantiated.transform.parent = transform;
            _barrels[i] = instantiated.AddComponent<ScoreBarrel>();
            _barrels[i].Speed = Speed;
            _barrels[i].RunBackwards = RunBackwards;
            _maxValue *= 10;
        }
        _maxValue -= 1;
        // Set through the property so every barrel gets the flag. This needs _barrels built first.
        RunToClosest = true;
    }

    void SetValue(int value)
    {
        // Validate value
        value = Mathf.Clamp(value, 0, _maxValue);
        // The field _value keeps the raw value, not the clock-converted one shown here.
        int displayValue = value;

        // If this is a clock, convert the seconds value to let's say HH:MM:SS -> 012345
        if(IsClock)
        {
            // A clock is shown as H MM SS. Example: 3725 seconds becomes 1*10000 + 2*100 + 5 =
            // 10205. With 6 barrels this reads 010205. The clamp above is applied to the seconds,
            // not to this converted form.
            int numHours = value / SecondsInAnHour;
            numHours *= 10000;
            int numMins = (value % SecondsInAnHour) / SecondsInAMinute;
            numMins *= 100;
            int numSecs = (value % SecondsInAnHour) % SecondsInAMinute;
            displayValue = numHours + numMins + numSecs;
        }

        int lastValue = 0;
        int mod = 10;
        for (int i = 0; i < NumBarrels; ++i)
        {
            int barrelValue = 0;
            // Once displayValue is zero, every barrel shows 0.
            if (displayValue > 0)
            {
                // Get the value for the barrel
                barrelValue = displayValue % mod;

                // Take off the lastValue
                barrelValue -= lastValue;

                // Save the value before we go to next barrel
                lastValue += barrelValue;

                // Divide for next barrel by removing remainder update by mod / 10
                barrelValue /= mod/10;
                mod *= 10;
            }
            _barrels[i].Value = barrelValue;
        }
    }

    protected void OnDrawGizmosSelected()
    {
        // This only runs in the editor. It previews where the barrels will go before they are made
        // in OnAwake.
        if (!Application.isEditor)
        {
            return;
        }

        // Do nothing if barrel prefab is not set or has no renderer
        if (BarrelPrefab == null || BarrelPrefab.renderer == null)
        {
            return;
        }
        MeshFilter mf = BarrelPrefab.GetComponent<MeshFilter>();
        Mesh barrelMesh = mf.sharedMesh;
        Vector3 barrelScale = BarrelPrefab.transform.localScale;

        // Draw all mats
        foreach (Material mat in BarrelPrefab.renderer.sharedMaterials)
        {
            if (mat == null) continue;
            // One pass is drawn per shared material, so every barrel is drawn once for each
            // material.
            mat.SetPass(0);

            // Draw all Barrels
            float barrelPivot = NumBarrels / 2f;
            for (int i = 0; i < NumBarrels; ++i)
            {
                Vector3 position = transform.position + ((i - barrelPivot) * -transform.right * HorizontalSpacing);
                position -= transform.right * 0.5f * HorizontalSpacing;
                // The 180 degree z roll matches the rotation ScoreBarrel applies at run time.
                Quaternion rotation = transform.rotation * Quaternion.Euler(0f, 0f, 180);
                Matrix4x4 matrix = Matrix4x4.TRS(position, rotation, barrelScale);
                Graphics.DrawMeshNow(barrelMesh, matrix);
            }
        }
    }

    public void SnapToValue(int value)
    {
        // If value equals the current Value, the setter does nothing, and the snap only ends any
        // spin in progress.
        Value = value;
        SnapToValue();
    }

    public void SnapToValue()
    {
        for (int i = 0; i < NumBarrels; ++i)
        {
            _barrels[i].SnapToValue();
        }
    }

    #endregion
}

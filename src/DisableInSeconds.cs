using UnityEngine;

public class DisableInSeconds : MonoBehaviour
{
    public float Seconds = 1.0f;

	// Use this for initialization
	void Start ()
	{
        // Counted from Start; deactivates this object and all its children once.
        Invoke("DisableMe", Seconds);
	}
	
    private void DisableMe()
    {
        gameObject.SetActiveRecursively(false);     // calls OnDisable()
    }
}

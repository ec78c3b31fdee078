using UnityEngine;

public class DestroyInSeconds : MonoBehaviour
{
    public float DestroyTime = 1.0f;

	void Start ()
	{
        // Counted from Start, as DisableInSeconds does; destroys this object and its children.
        Invoke("DestroyMe", DestroyTime);
	}

    private void DestroyMe()
    {
        Destroy(gameObject);
    }
}

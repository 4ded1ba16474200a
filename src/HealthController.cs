using UnityEngine;

public class HealthController : MonoBehaviour
{
    public float health = 100f;

    // Health as a fraction of the full 100.
    public float normalizedHealth
    {
        get { return health / 100f; }
    }
}

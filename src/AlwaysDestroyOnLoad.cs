using UnityEngine;

/// <summary>
/// Destroys its own GameObject as soon as it wakes, so an object carrying this component never
/// survives into play.
/// </summary>
public class AlwaysDestroyOnLoad : MonoBehaviour
{
    private void Awake() {
        Destroy(gameObject);
    }
}

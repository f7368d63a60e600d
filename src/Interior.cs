using UnityEngine;

/// <summary>
/// The interior of the indoor levels.
/// </summary>
public class Interior : MonoBehaviour
{
    //Show the interior
    public void SetActiveState()
    {
        gameObject.SetActive(true);
    }
}

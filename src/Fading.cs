using UnityEngine;

/// <summary>
/// The full-screen fade object between level steps.
/// </summary>
public class Fading : MonoBehaviour
{
    //Show the fade
    public void FadeIn1()
    {
        gameObject.SetActive(true);
    }

    //Hide the fade
    public void FadeOut1()
    {
        gameObject.SetActive(false);
    }
}

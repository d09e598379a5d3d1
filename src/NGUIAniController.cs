using UnityEngine;

/// <summary>
/// A loading spinner: shown and turning while something loads, hidden when it is done.
/// </summary>
public class NGUIAniController : MonoBehaviour
{
    // Degrees a second, clockwise.
    public float speed = 360f;

    private bool isPlaying;

    public void showAndBeginAni()
    {
        gameObject.SetActive(true);
        isPlaying = true;
    }

    public void hideAndStopAni()
    {
        isPlaying = false;
        gameObject.SetActive(false);
    }

    void Update()
    {
        if (!isPlaying)
        {
            return;
        }
        Vector3 angles = transform.localEulerAngles;
        transform.localEulerAngles = new Vector3(angles.x, angles.y, angles.z - speed * Time.deltaTime);
    }
}

/*
 * Scales the object's width by the screen aspect ratio relative to 16:9.
 */
using UnityEngine;

public class WidthAuto : MonoBehaviour
{
    void Start()
    {
        float scaleAuto = (float)Screen.width / Screen.height / 1.77778f;
        transform.localScale = new Vector3(scaleAuto, transform.localScale.y, transform.localScale.z);
    }
}

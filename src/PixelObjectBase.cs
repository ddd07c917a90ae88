/*
 * Snaps local position to whole units just before rendering and restores the unrounded position
 * afterwards, so movement keeps its fractions.
 */
using UnityEngine;

public class PixelObjectBase : MonoBehaviour
{
    Vector3 cashPosition;

    private void LateUpdate()
    {
        cashPosition = transform.localPosition;
        transform.localPosition = new Vector3(Mathf.RoundToInt(cashPosition.x), Mathf.RoundToInt(cashPosition.y), Mathf.RoundToInt(cashPosition.z));
    }

    private void OnRenderObject()
    {
        transform.localPosition = cashPosition;
    }
}

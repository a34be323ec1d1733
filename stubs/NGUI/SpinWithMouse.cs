// Stand-in for NGUI's SpinWithMouse: dragging the object (the OnDrag message) turns it about its up axis.
using UnityEngine;

public class SpinWithMouse : MonoBehaviour
{
    public float speed = 1f;

    void OnDrag(Vector2 delta)
    {
        transform.localRotation = Quaternion.Euler(0f, -0.5f * delta.x * speed, 0f) * transform.localRotation;
    }
}

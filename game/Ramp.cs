using UnityEngine;

/// <summary>
/// The half-pipe: its lanes (one object each, at the lane's depth) and, for each lane, the area the
/// board rides in and the area the camera may move in.
/// </summary>
public class Ramp : MonoBehaviour
{
    public GameObject[] lanes;
    public BoxCollider2D[] rampBounds;
    public BoxCollider2D[] cameraBounds;
    /// <summary>
    /// Distance between the two walls.
    /// </summary>
    public float width = 10f;

    public BoxCollider2D GetClosestCameraBounds(Vector3 _position, int _lane)
    {
        return cameraBounds[Mathf.Clamp(_lane, 0, cameraBounds.Length - 1)];
    }

    public BoxCollider2D GetClosestRampBounds(Vector3 _position, int _lane)
    {
        return rampBounds[Mathf.Clamp(_lane, 0, rampBounds.Length - 1)];
    }
}

using UnityEngine;

/// <summary>
/// The on-screen stick. While the pointer, pressed inside its ring, is held, OUTPUT_POS is the
/// offset from the centre over RADIUS, at most 1 long; zero once released.
/// </summary>
public class TJoyStick : MonoBehaviour
{
    public enum WAY { NONE, RIGHT, UP_RIGHT, UP, UP_LEFT, LEFT, DOWN_LEFT, DOWN, DOWN_RIGHT }

    public static Vector3 OUTPUT_POS;
    public float RADIUS = 1;
    bool is_hold;

    void Update()
    {
        Vector3 offset = TO.Pixel2Ortho(Input.mousePosition) - transform.position;
        offset.z = 0;
        if (Input.GetMouseButtonDown(0))
        {
            is_hold = Vector3.Distance(offset, Vector3.zero) <= RADIUS;
        }
        else if (Input.GetMouseButtonUp(0))
        {
            is_hold = false;
        }
        OUTPUT_POS = Vector3.zero;
        if (is_hold)
        {
            OUTPUT_POS = offset / RADIUS;
            float length = Vector3.Distance(OUTPUT_POS, Vector3.zero);
            if (length > 1)
            {
                OUTPUT_POS = OUTPUT_POS / length;
            }
        }
    }

    public static WAY Get4Way()
    {
        return GetWay(4);
    }

    public static WAY Get8Way()
    {
        return GetWay(8);
    }

    /// <summary>
    /// The sector, of n around the circle and the first centred on the right, that OUTPUT_POS points into.
    /// </summary>
    static WAY GetWay(int n)
    {
        if (OUTPUT_POS.x == 0 && OUTPUT_POS.y == 0)
        {
            return WAY.NONE;
        }
        double angle = System.Math.Atan2(OUTPUT_POS.y, OUTPUT_POS.x) * 180 / System.Math.PI;
        int sector = ((int)System.Math.Round(angle * n / 360) + n) % n;
        return (WAY)(1 + sector * 8 / n);
    }
}

using UnityEngine;

/// <summary>
/// Screen to world conversion for the orthographic main camera.
/// </summary>
public class TO
{
    public static Vector3 Pixel2Ortho(Vector3 pixel)
    {
        Vector3 pos = Camera.main.ScreenPointToRay(pixel).origin;
        pos.z = 0;
        return pos;
    }
}

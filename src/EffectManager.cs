/*
 * Spawns timed effects. AddEffect clones every prefab in EFFECTS whose name equals the one asked
 * for, puts each clone under this object at pos (local or world, as is_local says) and destroys it
 * after time seconds. A name with no match spawns nothing. Other code reaches this object through
 * I, which Awake sets.
 */
using UnityEngine;

/// <summary>
/// Plays an effect prefab, by its name, at a point for a time.
/// </summary>
public class EffectManager : MonoBehaviour
{
    public static EffectManager I;
    public GameObject[] EFFECTS;

    void Awake()
    {
        I = this;
    }

    public void AddEffect(string name, Vector3 pos, float time, bool is_local)
    {
        foreach (GameObject effect in EFFECTS)
        {
            if (effect.name == name)
            {
                GameObject fx = Instantiate(effect) as GameObject;
                fx.transform.SetParent(transform);
                if (is_local)
                {
                    fx.transform.localPosition = pos;
                }
                else
                {
                    fx.transform.position = pos;
                }
                Destroy(fx, time);
            }
        }
    }
}

// Stand-in for the Turbo Slicer mesh-slicing library: slice handlers and a pointer slicer of our own that cuts objects in two halves.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public abstract class AbstractSliceHandler : MonoBehaviour
{
    public abstract void handleSlice(GameObject[] results);
}

/// <summary>
/// While the pointer is held, slices each object with an enabled Collider and a slice handler that the pointer's path
/// since the last frame crosses. Pieces made during a stroke can be cut by a later stroke, not by the same one.
/// </summary>
public class PointerSlicer : MonoBehaviour
{
    public float pieceGap = 0.25f;
    bool tracking;
    Vector3 last;
    HashSet<GameObject> madeThisStroke = new HashSet<GameObject>();

    void Update()
    {
        if (!Input.GetMouseButton(0) || Camera.main == null)
        {
            tracking = false;
            madeThisStroke.Clear();
            return;
        }
        Vector3 now = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        if (tracking && now != last)
        {
            List<GameObject> cut = Engine.Live().Where(g => g.activeInHierarchy && !g.destroying && !madeThisStroke.Contains(g) && g.GetComponent<AbstractSliceHandler>() != null
                && g.GetComponent<Collider>() != null && g.GetComponent<Collider>().enabled && Crosses(last, now, g.GetComponent<Collider>().bounds)).ToList();
            foreach (GameObject g in cut) Slice(g, now - last);
        }
        last = now;
        tracking = true;
    }

    /// <summary>Whether the segment a-b meets the box on the screen's plane.</summary>
    static bool Crosses(Vector3 a, Vector3 b, Bounds box)
    {
        float t0 = 0, t1 = 1;
        float[] start = { a.x, a.y }, delta = { b.x - a.x, b.y - a.y }, min = { box.min.x, box.min.y }, max = { box.max.x, box.max.y };
        for (int i = 0; i < 2; i++)
        {
            if (delta[i] == 0) { if (start[i] < min[i] || start[i] > max[i]) return false; continue; }
            float u = (min[i] - start[i]) / delta[i], v = (max[i] - start[i]) / delta[i];
            t0 = System.Math.Max(t0, System.Math.Min(u, v));
            t1 = System.Math.Min(t1, System.Math.Max(u, v));
        }
        return t0 <= t1;
    }

    /// <summary>Two pieces, copies of "name_sliced" beside the object's prefab where there is one, else of the object itself.</summary>
    void Slice(GameObject target, Vector3 stroke)
    {
        GameObject piece = target.prefabPath != null ? Resources.Load(target.prefabPath + "_sliced") as GameObject : null;
        Vector3 across = new Vector3(-stroke.y, stroke.x, 0).normalized * (pieceGap / 2);
        Rigidbody body = target.GetComponent<Rigidbody>();
        GameObject[] pieces = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            pieces[i] = Instantiate(piece ? piece : target, target.transform.position + (i == 0 ? across : -across), target.transform.rotation);
            pieces[i].name = piece ? piece.name : target.name;
            madeThisStroke.Add(pieces[i]);
            Rigidbody rb = pieces[i].GetComponent<Rigidbody>();
            if (rb != null && body != null) rb.velocity = body.velocity;
        }
        foreach (AbstractSliceHandler handler in target.GetComponents<AbstractSliceHandler>()) handler.handleSlice(pieces);
        Destroy(target);
    }
}

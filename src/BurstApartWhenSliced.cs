/*
 * Pushes the pieces of a sliced object apart: each piece with a Rigidbody gets a force of size
 * burstForce, pointing from the average of all the pieces' collider centers toward its own center.
 */
using UnityEngine;

public class BurstApartWhenSliced : AbstractSliceHandler
{
    public float burstForce = 100f;

    public override void handleSlice(GameObject[] results)
    {
        Vector3[] localCenters = new Vector3[results.Length];
        for (int i = 0; i < results.Length; i++)
        {
            // bounds.center is the world-space center of the collider, so the offsets below are in
            // world space.
            localCenters[i] = results[i].GetComponent<Collider>().bounds.center;
        }

        Vector3 sliceCenter = Vector3.zero;
        for (int i = 0; i < localCenters.Length; i++)
        {
            sliceCenter += localCenters[i];
        }

        sliceCenter /= localCenters.Length;
        
        for (int i = 0; i < results.Length; i++)
        {
            GameObject result = results[i];
            Rigidbody rb = result.GetComponent<Rigidbody>();

            if (rb != null)
            {
                Vector3 subCenter = localCenters[i];
                Vector3 offset = subCenter - sliceCenter;
                // Normalizing gives every piece the same push however far it is from the average;
                // a piece sitting exactly on the average gets a zero vector and so no push.
                offset.Normalize();
                offset *= burstForce;

                rb.AddForce(offset);
            }
        }
    }
}

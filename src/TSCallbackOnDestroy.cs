/*
 * Passes the stored mesh to the assigned callback when destroyed, then drops it.
 */
using UnityEngine;
using System;

public class TSCallbackOnDestroy : MonoBehaviour {
	public Mesh             mesh;
	public Action<Mesh>     callWithMeshOnDestroy;
	void OnDestroy() {
		callWithMeshOnDestroy(mesh);
		mesh=null;
	}
}

/*
 * Keeps a static registry of enabled Targets: each joins on enable and leaves on disable, and the
 * list is exposed read-only. It caches its Transform and Renderer in fields that hide the
 * inherited ones.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class Target : MonoBehaviour
{
	[HideInInspector]
	public new Transform transform;
	[HideInInspector]
	public new Renderer renderer;

	private static readonly List<Target> _targets = new List<Target>();
	public static IList<Target> targets
	{
		get { return _targets.AsReadOnly(); }
	}

	void Awake()
	{
		transform = GetComponent<Transform>();
		renderer = GetComponent<Renderer>();
	}

	void OnEnable()
	{
		_targets.Add(this);
	}

	void OnDisable()
	{
		_targets.Remove(this);
	}
}

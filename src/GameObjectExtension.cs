/*
 * Unity helpers: FindComponent gets a component from an object found by name, returning default
 * when no object has that name. SetLayerRecursive sets a layer on a transform and its whole
 * subtree.
 */
using UnityEngine;

public static class GameObjectExtension
{
	public static T FindComponent<T>(string gameObjectName)
	{
		GameObject go = GameObject.Find(gameObjectName);
		return go != null ? go.GetComponent<T>() : default(T);
	}

	public static void SetLayerRecursive(this Transform transform, int layer)
	{
		transform.gameObject.layer = layer;
		foreach (Transform child in transform)
			child.SetLayerRecursive(layer);
	}
}

using UnityEngine;

public static class GameObjectExtension
{
	public static T FindComponent<T>(string gameObjectName)
	{
		throw new System.NotImplementedException();
	}

	public static void SetLayerRecursive(this Transform transform, int layer)
	{
		throw new System.NotImplementedException();
	}
}

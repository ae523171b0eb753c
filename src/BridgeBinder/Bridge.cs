/*
 * In Awake, takes every MonoBehaviour in the scene. For each one whose class carries
 * BindBridgeInterfaceAttribute, it picks the first component that is an instance of boundType.
 * Bind then walks that class's hierarchy: subscribe methods are called with the bound component,
 * and event methods are added as handlers of the named event on it.
 */
using System;
using System.Reflection;
using UnityEngine;

namespace BridgeBinder
{
	/// <summary>
	/// Added after the logic and presentation facades: binds them in its Awake, before any Start.
	/// </summary>
	public class Bridge : MonoBehaviour
	{
		private void Awake()
		{
			MonoBehaviour[] all = FindObjectsOfType<MonoBehaviour>();
			foreach (MonoBehaviour component in all)
			{
				// Inherit is true, so subclasses of a tagged class are bound as well.
				var attribute = (BindBridgeInterfaceAttribute)Attribute.GetCustomAttribute(component.GetType(), typeof(BindBridgeInterfaceAttribute), true);
				if (attribute == null)
					continue;

				// The first match in FindObjectsOfType's order is the one used.
				MonoBehaviour bound = Array.Find(all, c => attribute.boundType.IsInstanceOfType(c));
				if (bound == null)
					Debug.LogWarningFormat("Bridge: no {0} in the scene for {1}", attribute.boundType.Name, component.GetType().Name);
				else
					Bind(component, bound);
			}
		}

		private static void Bind(MonoBehaviour component, MonoBehaviour bound)
		{
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			// With DeclaredOnly, each level of the hierarchy contributes only its own methods; the
			// walk stops before MonoBehaviour.
			for (Type type = component.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
			{
				foreach (MethodInfo method in type.GetMethods(flags))
				{
					if (method.IsDefined(typeof(BindBridgeSubscribeAttribute), false))
						method.Invoke(component, new object[] { bound });

					var eventAttribute = method.GetCustomAttribute<BindBridgeEventAttribute>(false);
					if (eventAttribute != null)
					{
						EventInfo info = bound.GetType().GetEvent(eventAttribute.eventName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
						if (info == null)
							Debug.LogErrorFormat("Bridge: {0} has no event {1}", bound.GetType().Name, eventAttribute.eventName);
						else
							info.AddEventHandler(bound, Delegate.CreateDelegate(info.EventHandlerType, component, method));
					}
				}
			}
		}
	}
}

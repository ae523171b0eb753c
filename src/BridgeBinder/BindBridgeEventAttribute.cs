/*
 * Marks a method that Bridge attaches as a handler for the named event of the bound component.
 */
using System;

namespace BridgeBinder
{
	[AttributeUsage(AttributeTargets.Method)]
	public class BindBridgeEventAttribute : Attribute
	{
		public string eventName { get; private set; }

		public BindBridgeEventAttribute(string eventName)
		{
			this.eventName = eventName;
		}
	}
}

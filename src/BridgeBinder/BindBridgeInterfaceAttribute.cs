/*
 * Marks a component class that Bridge binds to the first scene component of boundType.
 */
using System;

namespace BridgeBinder
{
	[AttributeUsage(AttributeTargets.Class)]
	public class BindBridgeInterfaceAttribute : Attribute
	{
		public Type boundType { get; private set; }

		public BindBridgeInterfaceAttribute(Type boundType)
		{
			this.boundType = boundType;
		}
	}
}

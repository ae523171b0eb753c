/*
 * Marks a method that Bridge calls once, with the bound component as its only argument.
 */
using System;

namespace BridgeBinder
{
	[AttributeUsage(AttributeTargets.Method)]
	public class BindBridgeSubscribeAttribute : Attribute
	{
	}
}

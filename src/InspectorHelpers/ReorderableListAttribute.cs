/*
 * A field attribute carrying an optional enum type used for list labels.
 */
using System;

namespace InspectorHelpers
{
	[AttributeUsage(AttributeTargets.Field)]
	public class ReorderableListAttribute : Attribute
	{
		public Type LabelsEnumType { get; set; }
	}
}

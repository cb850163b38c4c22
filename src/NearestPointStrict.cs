/*
 * Finds the point nearest to a given point on the segment between two end points, never past
 * either end.
 */
using UnityEngine;
using Antares.Vizio.Runtime;

namespace Unify
{
	[VisualLogicBlock("Nearest Point Strict ", "Unify/Math", ParentName = "Mathfx")]
	[VisualLogicBlockDescription("Works like NearestPoint except the end of the line is clamped." +
	                             "\n ---------------- \n Converted To LB By Zenverel Syvorio"
	                             , Url = "http://www.unifycommunity.com/Unify/index.php?title=Mathfx#Usage")]
	public class NearestPointStrict:LogicBlock
	{
		[Parameter(VariableType.InPut, typeof(Vector3), Name = "Point")]
		public Variable _value;
		[Parameter(VariableType.InPut, typeof(Vector3), Name = "Line Start")]
		public Variable _start;
		[Parameter(VariableType.InPut, typeof(Vector3), Name = "Line End")]
		public Variable _end;
		[Parameter(VariableType.OutPut, typeof(Vector3), Name = "Result")]
		public Variable result;
		
		[EntryTrigger("Nearest Point Strict")]
		public void Culc()
		{
			Vector3 value = (Vector3)_value.Value;
			Vector3 start = (Vector3)_start.Value;
			Vector3 end = (Vector3)_end.Value;

			Vector3 lhs = end - start;
			Vector3 normalized = Vector3.Normalize(lhs);
			// The divisor is the squared length of a unit vector, 1, so d is the signed distance
			// from start along the direction to end.
			float d = Vector3.Dot(value - start, normalized) / Vector3.Dot(normalized, normalized);

			// Clamping d to between 0 and the segment length keeps the result on the segment. With
			// start at the origin and end at (10,0,0), point (14,2,0) gives d = 14, clamped to 10,
			// so the result is (10,0,0), while point (-3,1,0) gives start.
			result.Value = start + Mathf.Clamp(d, 0, Vector3.Magnitude(lhs)) * normalized;

			ActivateTrigger();
		}
		
		public override void OnInitializeDefaultData ()
		{
			RegisterOutputTrigger("Done");
		}
	}
}

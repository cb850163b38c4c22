/*
 * Projects a point onto the unbounded line through two given points and outputs the nearest point
 * on that line.
 */
using UnityEngine;
using Antares.Vizio.Runtime;

namespace Unify
{
	[VisualLogicBlock("Nearest Point", "Unify/Math", ParentName = "Mathfx")]
	[VisualLogicBlockDescription("Will return the nearest point on a line to a point. Useful for making an object follow a track." +
	                             "\n ---------------- \n Converted To LB By Zenverel Syvorio"
	                             , Url = "http://www.unifycommunity.com/Unify/index.php?title=Mathfx#Usage")]
	public class NearestPoint:LogicBlock
	{
		[Parameter(VariableType.InPut, typeof(Vector3), Name = "Point")]
		public Variable _value;
		[Parameter(VariableType.InPut, typeof(Vector3), Name = "Line Start")]
		public Variable _start;
		[Parameter(VariableType.InPut, typeof(Vector3), Name = "Line End")]
		public Variable _end;
		[Parameter(VariableType.OutPut, typeof(Vector3), Name = "Result")]
		public Variable result;
		
		[EntryTrigger("Nearest Point")]
		public void Culc()
		{
			Vector3 value = (Vector3)_value.Value;
			Vector3 start = (Vector3)_start.Value;
			Vector3 end = (Vector3)_end.Value;

			Vector3 lhs = end - start;
			Vector3 normalized = Vector3.Normalize(lhs);
			// normalized has length 1, so the divisor is 1 and d is the signed distance from start
			// along the line. For example, start at the origin, end at (10,0,0) and point (3,5,0)
			// give d = 3.
			float d = Vector3.Dot(value - start, normalized) / Vector3.Dot(normalized, normalized);

			// d is not clamped, so points before start or past end land on the line's extension: a
			// negative d is behind start.
			result.Value = start + (d * normalized);
			ActivateTrigger();
		}
		
		public override void OnInitializeDefaultData ()
		{
			RegisterOutputTrigger("Done");
		}
	}
}

/*
 * Tests whether two Vector3 positions are closer than a given distance and writes the answer as a
 * bool, then fires the block's trigger.
 */
using UnityEngine;
using Antares.Vizio.Runtime;

namespace Unify
{
	[VisualLogicBlock("Approx 2", "Unify/Math", ParentName = "Mathfx")]
	[VisualLogicBlockDescription("Test if a Vector3 is close to another Vector3 (due to floating point inprecision) " +
	                             "\n compares the square of the distance to the square of the range as this " +
	                             "\n avoids calculating a square root which is much slower than squaring the range" +
	                             "\n ---------------- \n Converted To LB By Zenverel Syvorio"
	                             , Url = "http://www.unifycommunity.com/Unify/index.php?title=Mathfx#Usage")]
	public class Approx2:LogicBlock
	{
		[Parameter(VariableType.InPut, typeof(Vector3), Name = "Value")]
		public Variable _value;
		[Parameter(VariableType.InPut, typeof(Vector3), Name = "About")]
		public Variable _start;
		[Parameter(VariableType.InPut, typeof(float), Name = "Range")]
		public Variable _end;
		[Parameter(VariableType.OutPut, typeof(bool), Name = "Result")]
		public Variable result;
		
		[EntryTrigger("Approx 2")]
		public void Culc()
		{
			Vector3 value = (Vector3)_value.Value;
			Vector3 about = (Vector3)_start.Value;
			float range = (float)_end.Value;

			// Squaring both sides avoids a square root. Because squaring drops the sign, a
			// negative Range acts like its absolute value, so Range -2 compares against 4. For
			// example, (3,4,0) against the origin with Range 5 gives 25 < 25, which is false
			// because the test is strict.
			result.Value = (value-about).sqrMagnitude < range * range;


			ActivateTrigger();
		}
		
		public override void OnInitializeDefaultData ()
		{
			RegisterOutputTrigger("Done");
		}
	}
}

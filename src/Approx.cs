/*
 * Reports as a bool whether a float lies strictly within a given distance of a reference value,
 * then fires the block's trigger.
 */
using UnityEngine;
using Antares.Vizio.Runtime;

namespace Unify
{
	[VisualLogicBlock("Approx", "Unify/Math", ParentName = "Mathfx")]
	[VisualLogicBlockDescription("Test for value that is near specified float (due to floating point inprecision)" +
	                             "\n ---------------- \n Converted To LB By Zenverel Syvorio"
	                             , Url = "http://www.unifycommunity.com/Unify/index.php?title=Mathfx#Usage")]
	public class Approx:LogicBlock
	{
		[Parameter(VariableType.InPut, typeof(float), Name = "Value")]
		public Variable _value;
		[Parameter(VariableType.InPut, typeof(float), Name = "About")]
		public Variable _start;
		[Parameter(VariableType.InPut, typeof(float), Name = "Range")]
		public Variable _end;
		[Parameter(VariableType.OutPut, typeof(bool), Name = "Result")]
		public Variable result;
		
		[EntryTrigger("Approx")]
		public void Culc()
		{
			float value = (float)_value.Value;
			float about = (float)_start.Value;
			float range = (float)_end.Value;

			// The test is a strict less-than, so a difference exactly equal to Range gives false.
			// For example, Value 1.05, About 1 and Range 0.1 give 0.05 < 0.1, which is true. A
			// zero or negative Range always yields false.
			result.Value = Mathf.Abs(value - about) < range;

			ActivateTrigger();
		}
		
		public override void OnInitializeDefaultData ()
		{
			// Registers the single output trigger, which Culc fires after Result is written.
			RegisterOutputTrigger("Done");
		}
	}
}

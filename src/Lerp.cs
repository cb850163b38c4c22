/*
 * Linearly blends two floats by a weight, writes the result, then fires the block's trigger.
 */
using UnityEngine;
using Antares.Vizio.Runtime;

namespace Unify
{
	[VisualLogicBlock("Lerp", "Unify/Math", ParentName = "Mathfx")]
	[VisualLogicBlockDescription("Short for 'linearly interpolate', this method is equivalent to Unity's Mathf.Lerp, included for comparison." +
	                             "\n ---------------- \n Converted To LB By Zenverel Syvorio"
	                             , Url = "http://www.unifycommunity.com/Unify/index.php?title=Mathfx#Usage")]
	public class Lerp:LogicBlock
	{
		[Parameter(VariableType.InPut, typeof(float), Name = "Value")]
		public Variable _value;
		[Parameter(VariableType.InPut, typeof(float), Name = "Start")]
		public Variable _start;
		[Parameter(VariableType.InPut, typeof(float), Name = "End")]
		public Variable _end;
		[Parameter(VariableType.OutPut, typeof(float), Name = "Result")]
		public Variable result;
		
		[EntryTrigger("Lerp")]
		public void Culc()
		{
			float value = (float)_value.Value;
			float start = (float)_start.Value;
			float end = (float)_end.Value;

			// This form gives exactly start at weight 0 and exactly end at weight 1. The weight is
			// not clamped, so weight 2 with start 0 and end 10 gives 20, an extrapolation.
			result.Value = ((1f - value) * start + value * end);
			ActivateTrigger();
		}
		
		public override void OnInitializeDefaultData ()
		{
			RegisterOutputTrigger("Done");
		}
	}
}

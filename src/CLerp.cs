/*
 * Interpolates between two angles in degrees on a 360-degree cycle, going the shorter way around
 * when they differ by more than half a turn. The result is not wrapped back into 0..360.
 */
using UnityEngine;
using Antares.Vizio.Runtime;

namespace Unify
{
	[VisualLogicBlock("CLerp", "Unify/Math", ParentName = "Mathfx")]
	[VisualLogicBlockDescription("Short for 'linearly interpolate', this method is equivalent to Unity's Mathf.Lerp, included for comparison." +
	                             "\n ---------------- \n Converted To LB By Zenverel Syvorio"
	                             , Url = "http://www.unifycommunity.com/Unify/index.php?title=Mathfx#Usage")]
	public class CLerp:LogicBlock
	{
		[Parameter(VariableType.InPut, typeof(float), Name = "Value")]
		public Variable _value;
		[Parameter(VariableType.InPut, typeof(float), Name = "Start")]
		public Variable _start;
		[Parameter(VariableType.InPut, typeof(float), Name = "End")]
		public Variable _end;
		[Parameter(VariableType.OutPut, typeof(float), Name = "Result")]
		public Variable result;
		
		[EntryTrigger("CLerp")]
		public void Culc()
		{
			float value = (float)_value.Value;
			float start = (float)_start.Value;
			float end = (float)_end.Value;

			float start_am = 0;
			float end_am = 360;
			// Half of the cycle, 180, which is the threshold for going the other way around.
			float dist_am = Mathf.Abs((end_am - start_am) / 2);
			float cLerp = 0;
			float plus = 0;
			
			// Start 350 and end 10 give -340, so the step is (360 - 350 + 10) * value = 20 *
			// value, reaching 370 at value 1.
			if (end - start < -dist_am)
			{
				plus = (end_am - start + end) * value;
				cLerp = start + plus;
			}
			else if (end - start > dist_am)
			{
				// Start 10 and end 350 give 340, so the step is -(360 - 350 + 10) * value = -20 *
				// value, reaching -10 at value 1.
				plus = -((end_am - end + start) * value);
				cLerp = start + plus;
			}
			else
			{
				// Within half a turn this is plain linear interpolation. Value is not clamped.
				cLerp = start + (end - start) * value;
			}

			result.Value = cLerp;
			ActivateTrigger();
		}
		
		public override void OnInitializeDefaultData ()
		{
			RegisterOutputTrigger("Done");
		}
	}
}

/*
 * Maps an input to a bouncing curve: a sine whose frequency rises with (v+1) squared, scaled down
 * linearly by (1 - v) and made non-negative.
 */
using UnityEngine;
using Antares.Vizio.Runtime;

namespace Unify
{
	[VisualLogicBlock("Bounce", "Unify/Math", ParentName = "Mathfx")]
	[VisualLogicBlockDescription("Returns a value between 0 and 1 that can be used to easily make bouncing GUI items (a la OS X's Dock)" +
	                             "\n ---------------- \n Converted To LB By Zenverel Syvorio"
	                             , Url = "http://www.unifycommunity.com/Unify/index.php?title=Mathfx#Usage")]
	public class Bounce:LogicBlock
	{
		[Parameter(VariableType.InPut, typeof(float), Name = "Value")]
		public Variable value;
		[Parameter(VariableType.OutPut, typeof(float), Name = "Result")]
		public Variable result;
		
		[EntryTrigger("Bounce")]
		public void Culc()
		{
			float v = (float)value.Value;
			// At v = 0 the sine argument is 6.28, close to one full turn, so the result is near 0.
			// At v = 1 the factor (1 - v) makes it exactly 0. The input is not clamped.
			result.Value = Mathf.Abs(Mathf.Sin(6.28f * (v + 1f) * (v + 1f)) * (1f - v));
			ActivateTrigger();
		}
		
		public override void OnInitializeDefaultData ()
		{
			RegisterOutputTrigger("Done");
		}
	}
}

/*
 * Rotates a Vector3 by a Quaternion when In fires, writes the rotated vector and fires Out.
 */
using UnityEngine;
using Antares.Vizio.Runtime;

namespace Unify
{
	[VisualLogicBlock("Quaternion * Vector3", "Unify/Math", ParentName="Multiply")]
	[VisualLogicBlockDescription("Quaternion * Vector3")]
	public class QuaVec:LogicBlock
	{
		[Parameter(VariableType.InPut, typeof(Quaternion), Name = "Quaternion")]
		public Variable rotation;
		[Parameter(VariableType.InPut, typeof(Vector3), Name = "Vector3")]
		public Variable vector;

		[Parameter(VariableType.OutPut, typeof(Vector3), Name = "Result")]
		public Variable result;

		[EntryTrigger("In")]
		public void In()
		{
			// The library defines only Quaternion * Vector3, not the reverse order, so the
			// operands must stay in this order.
			result.Value = (Quaternion)rotation.Value * (Vector3)vector.Value;
			ActivateTrigger("Out");
		}
		public override void OnInitializeDefaultData ()
		{
			RegisterOutputTrigger("Out");
		}

	}
}

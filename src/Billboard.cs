/*
 * Turns each transform in an array to face a camera about a given world up vector. It fires Next
 * for every non-null target it turns and Done at the end. A null or empty array fires Error and
 * stops before any target is touched.
 */
using UnityEngine;
using Antares.Vizio.Runtime;

namespace Unify
{
	[VisualLogicBlock("Billboard" , "Unify/Transform" , ParentName="Transform Do")]
	[VisualLogicBlockDescription("")]
	public class Billboard:LogicBlock
	{
		[Parameter(VariableType.InPut, typeof(Transform[]), Name = "Targets")]
		public Variable _target;
		[Parameter(VariableType.InPut, typeof(Transform), Name = "Camera")]
		public Variable _cam;
		[Parameter(VariableType.InPut, typeof(Vector3), Name = "World Up")]
		public Variable _up;

		[Parameter(VariableType.OutPut, typeof(Transform[]), Name = "Targets")]
		public Variable out_targets;
		[Parameter(VariableType.OutPut, typeof(Transform), Name = "Targets")]
		public Variable out_target;
		[Parameter(VariableType.OutPut, typeof(Transform), Name = "Camera")]
		public Variable out_cam;
		[Parameter(VariableType.OutPut, typeof(string), Name = "Error")]
		public Variable  error;
		
		[EntryTrigger("Billboard")]
		public void Culc()
		{
			Transform[] targets = _target.Value as Transform[];
			// The array is passed through to the output before validation, so the output is set
			// even when Error fires.
			out_targets.Value = targets;
			
			if (targets == null || targets.Length == 0)
			{
				error.Value = "Targets is null";
				ActivateTrigger("Error");
				return;
			}
			
			Transform cam = (Transform)_cam.Value;
			// A missing camera input falls back to the main camera at call time.
			if (cam == null) cam = Camera.main.transform;
			
			Vector3 worldUp = (Vector3)_up.Value;
			
			out_cam.Value = cam;
			
			// The index starts at -1 so that the increment at the top of the loop gives 0 for the
			// first element, counting skipped entries too.
			int i = -1;
			foreach (var target in targets)
			{
				i++;
				if (target == null) 
				{
					error.Value = "Targets[" + i + "] is null";
					// A null entry only records a message and does not fire Error or stop the
					// loop, so Done still fires. The message keeps the index of the last null
					// entry.
					continue;
				}
				
				target.LookAt (cam.position, worldUp);
				// out_target holds the current transform while Next fires, so downstream blocks
				// see one target per Next.
				out_target.Value = target;
				ActivateTrigger("Next");
			}

			ActivateTrigger("Done");
		}
		
		public override void OnInitializeDefaultData ()
		{
			RegisterOutputTrigger("Next");
			RegisterOutputTrigger("Done");
			RegisterOutputTrigger("Error");
			_cam.Value = Camera.main.transform;
			_up.Value = Vector3.up;
		}
	}
}

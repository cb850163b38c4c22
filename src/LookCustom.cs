/*
 * Rotates a transform from a supplied 2D input each time Do fires, instead of reading the mouse
 * itself. Input is scaled per axis by sensitivity and added to yaw and pitch totals kept in fields
 * between calls. Those totals are passed through math.ClampAngle and applied on top of the local
 * rotation captured in Awake. The new rotation goes to both the transform and the Rotation output
 * before Exit fires, while a null target fires Error instead.
 */
using UnityEngine;
using Antares.Vizio.Runtime;
#pragma warning disable 219

namespace Unify
{
	[VisualLogicBlockDescription("This Will rotate Camera by Mouse movement. " +
	 "\n usage: Attach the transform of GameObject you want to rotate and set what axis should it rotate." +
	 "\n use Sensitivity to controll rotation Speed" +
	 "\n Minimum and Maximum are for Rotate Limitation. " +
	 "\n ---------------- " +
	 "\n By Zenverel Syvorio")]
	[VisualLogicBlock("Look (Custom Input)" , "Unify/Camera", ParentName = "Movement")]
	public class LookCustom:LogicBlock
	{
		/// <summary>
		/// MouseXAndY drives yaw and pitch and MouseX drives only yaw. Any other value, including
		/// MouseY, falls into the pitch-only branch.
		/// </summary>
		public enum RotationAxes{MouseXAndY = 0, MouseX = 1,MouseY = 2}

		[Parameter(VariableType.InPut, typeof(Transform), Name = "Camera")]
		public Variable _target;
		[Parameter(VariableType.InPut, typeof(Vector2), Name = "Input")]
		public Variable _input;

		[Parameter(VariableType.InPut, typeof(RotationAxes), Name = "Axes", Show = false)]
		public Variable _axes;
		[Parameter(VariableType.InPut, typeof(Vector2), Name = "Sensitivity" , Show = false)]
		public Variable _sensitivity;
		[Parameter(VariableType.InPut, typeof(Vector2), Name = "Minimum" , Show = false)]
		public Variable _minimum;
		[Parameter(VariableType.InPut, typeof(Vector2), Name = "Maximum" , Show = false)]
		public Variable _maximum;
		
		[Parameter(VariableType.OutPut, typeof(Transform), Name = "Camera")]
		public Variable Result;
		[Parameter(VariableType.OutPut, typeof(Quaternion), Name = "Rotation")]
		public Variable resultRot;
		[Parameter(VariableType.OutPut, typeof(string), Name = "Error")]
		public Variable  error;

		/// <summary>
		/// Running totals in degrees, kept across calls so that each input adds to the previous
		/// total.
		/// </summary>
		float rotationX = 0F;
		float rotationY = 0F;

		/// <summary>
		/// The base for every rotation, set only in Awake. Any other change made to the target's
		/// rotation after Awake is overwritten on the next Do.
		/// </summary>
		Quaternion originalRotation;

		public override void Awake ()
		{
			// The target is read once here, so changing the Camera input later does not change the
			// base rotation.
			Transform target = (Transform)_target.Value;
			if (target != null)
			originalRotation = target.localRotation;
		}
		
		[EntryTrigger("Do")]
		public void mouseLook()
		{
			Transform target = (Transform)_target.Value;

			if (target == null) 
			{
				error.Value = "Target is null";
				ActivateTrigger("Error");
				return;
			}

			Vector2 minimum = (Vector2)_minimum.Value;
			Vector2 maximum = (Vector2)_maximum.Value;
			Vector2 input = (Vector2)_input.Value;
			Vector2 sensitivity = (Vector2)_sensitivity.Value;
			RotationAxes axes = (RotationAxes)_axes.Value;

			Result.Value = _target.Value;
			
			if (axes == RotationAxes.MouseXAndY) rotationX += input.x * sensitivity.x;
			if (axes == RotationAxes.MouseXAndY) rotationY += input.y * sensitivity.y;
			
			// The stored totals are replaced by the math.ClampAngle result, so later input adds to
			// whatever that call returns.
			if (axes == RotationAxes.MouseXAndY)
			rotationX = math.ClampAngle(rotationX, minimum.x, maximum.x);
			if (axes == RotationAxes.MouseXAndY)
			rotationY = math.ClampAngle(rotationY, minimum.y, maximum.y);
			
			if (axes == RotationAxes.MouseXAndY)
			{
				Quaternion xQuaternion = Quaternion.AngleAxis(rotationX, Vector3.up);
				Quaternion yQuaternion = Quaternion.AngleAxis(rotationY, Vector3.left);
				// Yaw about up is applied first and pitch about left in the yawed frame, both
				// relative to originalRotation. The chained assignment writes one quaternion to
				// the transform and to the output.
				resultRot.Value = target.localRotation = originalRotation * xQuaternion * yQuaternion;
			}
			else
			{
				if (axes == RotationAxes.MouseX) 
				{
				rotationX += input.x * sensitivity.x;
				rotationX = math.ClampAngle (rotationX, minimum.x, maximum.x);
				Quaternion xQuaternion = Quaternion.AngleAxis (rotationX, Vector3.up);
				resultRot.Value = target.localRotation = originalRotation * xQuaternion;
				}
				else 
				{
				// With sensitivity 15 and input y of 0.2, pitch grows by 3 degrees per call before
				// the limits apply.
				rotationY += input.y * sensitivity.y;
				rotationY = math.ClampAngle (rotationY, minimum.y, maximum.y);
				Quaternion yQuaternion = Quaternion.AngleAxis (rotationY, Vector3.left);
				resultRot.Value = target.localRotation = originalRotation * yQuaternion;
				}
			}
			
			ActivateTrigger ("Exit");
		}
		
		public override void OnInitializeDefaultData ()
		{
			RegisterOutputTrigger("Exit");
			RegisterOutputTrigger("Error");
			// The defaults allow a full turn of yaw either way and 60 degrees of pitch up or down.
			// The main camera is the default target.
			_sensitivity.Value = new Vector2(15, 15);
			_minimum.Value = new Vector2(-360, -60);
       		_maximum.Value = new Vector2(360, 60);
			_target.Value = Camera.main.transform;
		}
	}
}

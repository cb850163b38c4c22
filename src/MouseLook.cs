/*
 * Rotates a transform from the mouse axes each time its entry trigger fires. Axis readings are
 * scaled by sensitivity and added to yaw and pitch totals held in fields between calls. The totals
 * pass through math.ClampAngle and are applied on top of the local rotation read in Awake. A null
 * target fires Error without setting any message, and there is no default target.
 */
using UnityEngine;
using Antares.Vizio.Runtime;
#pragma warning disable 219

namespace Unify
{
	[VisualLogicBlockDescription("Will rotate object by Mouse movement. " +
	 "\n usage: Attach the transform of GameObject you want to rotate and set what axis should it rotate." +
	 "\n use Sensitivity to controll rotation Speed" +
	 "\n Minimum and Maximum are for Rotate Limitation. " +
	 "\n --> Zenverel Syvorio <--")]
	[VisualLogicBlock("Mouse Look" , "Unify/Camera", ParentName = "Movement")]
	public class MouseLook:LogicBlock
	{
		/// <summary>
		/// MouseXAndY uses both axes and MouseX only yaw. Any other value, including MouseY, takes
		/// the pitch-only branch.
		/// </summary>
		public enum RotationAxes{MouseXAndY = 0, MouseX = 1,MouseY = 2}

		[Parameter(VariableType.InPut, typeof(Transform), Name = "Camera")]
		public Variable _target;
		
		[Parameter(VariableType.OutPut, typeof(Transform), Name = "Camera")]
		public Variable Result;
		[Parameter(VariableType.OutPut, typeof(Quaternion), Name = "Rotation")]
		public Variable resultRot;
		
		[Parameter(VariableType.InPut, typeof(RotationAxes), Name = "Axes", Show = false)]
		public Variable _axes;
		[Parameter(VariableType.InPut, typeof(Vector2), Name = "Sensitivity" , Show = false)]
		public Variable _sensitivity;
		[Parameter(VariableType.InPut, typeof(Vector2), Name = "Minimum" , Show = false)]
		public Variable _minimum;
		[Parameter(VariableType.InPut, typeof(Vector2), Name = "Maximum" , Show = false)]
		public Variable _maximum;
		
		/// <summary>
		/// Degrees accumulated over every call, so the mouse movement of one frame adds to the
		/// total from earlier calls.
		/// </summary>
		float rotationX = 0F;
		float rotationY = 0F;
		
		/// <summary>
		/// Captured in Awake only, so each call rebuilds the whole rotation from this base and
		/// replaces any other rotation set on the target since then.
		/// </summary>
		Quaternion originalRotation;
		
		public override void Awake ()
		{
			// If the target input is assigned only after Awake, it does not change the base
			// rotation.
			Transform target = (Transform)_target.Value;
			if (target != null)
			originalRotation = target.localRotation;
		}
		
		[EntryTrigger("Mouse Look")]
		public void mouseLook()
		{
			Transform target = (Transform)_target.Value;
			
			if (target == null) 
			{
				ActivateTrigger("Error");
				return;
			}
			
			Vector2 minimum = (Vector2)_minimum.Value;
			Vector2 maximum = (Vector2)_maximum.Value;
			Vector2 sensitivity = (Vector2)_sensitivity.Value;
			RotationAxes axes = (RotationAxes)_axes.Value;
			
			Result.Value = _target.Value;
			
			// The axes are read directly from the input system on each call, so calling more than
			// once per frame applies the same movement again.
			if (axes == RotationAxes.MouseXAndY) rotationX += Input.GetAxis("Mouse X") * sensitivity.x;
			if (axes == RotationAxes.MouseXAndY) rotationY += Input.GetAxis("Mouse Y") * sensitivity.y;
			
			// The totals are overwritten with the math.ClampAngle result, so later mouse movement
			// accumulates from the returned value.
			if (axes == RotationAxes.MouseXAndY)
				rotationX = math.ClampAngle(rotationX, minimum.x, maximum.x);
			if (axes == RotationAxes.MouseXAndY)
				rotationY = math.ClampAngle(rotationY, minimum.y, maximum.y);
			
			if (axes == RotationAxes.MouseXAndY)
			{
				Quaternion xQuaternion = Quaternion.AngleAxis (rotationX, Vector3.up);
				Quaternion yQuaternion = Quaternion.AngleAxis (rotationY, Vector3.left);
				// Yaw about up comes first and pitch about left follows in the yawed frame, both
				// on top of originalRotation. The same quaternion is written to the transform and
				// to the Rotation output.
				resultRot.Value = target.localRotation = originalRotation * xQuaternion * yQuaternion;
			}
			else
			{
				if (axes == RotationAxes.MouseX) 
				{
					rotationX += Input.GetAxis ("Mouse X") * sensitivity.x;
					rotationX = math.ClampAngle (rotationX, minimum.x, maximum.x);
					Quaternion xQuaternion = Quaternion.AngleAxis (rotationX, Vector3.up);
					resultRot.Value = target.localRotation = originalRotation * xQuaternion;
				}
				else 
				{
					// With sensitivity 15 and a mouse Y reading of 0.2, pitch grows by 3 degrees
					// per call.
					rotationY += Input.GetAxis ("Mouse Y") * sensitivity.y;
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
			// The defaults allow 360 degrees of yaw each way and 60 degrees of pitch each way.
			_sensitivity.Value = new Vector2(15, 15);
			_minimum.Value = new Vector2(-360, -60);
			_maximum.Value = new Vector2(360, 60);
		}
	}
}

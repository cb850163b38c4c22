/*
 * Drives an orbit, pan and zoom camera from mouse and keyboard input each time "Do" is triggered.
 * Init, called from Awake only in play mode, fills in a missing camera or target, measures the
 * starting distance and reads the starting yaw and pitch. Move picks one mode from the middle
 * mouse button with Alt and Ctrl (zoom), with Alt (orbit) or alone (pan), always applies the
 * scroll wheel, then places the camera behind the target along the stored rotation. The Error
 * output carries a status string, not only errors.
 */
using UnityEngine;
using Antares.Vizio.Runtime;
namespace Unify {
  /// <summary>
  /// A 3ds max styled orbit/zoom/pan type camera.
  /// </summary>
  [VisualLogicBlock("3DS Max", "Unify/Camera", ParentName="Movement")]
  [VisualLogicBlockDescription("A 3ds max styled orbit/zoom/pan type camera. cobbled together from various sources by mirozo.\n ---------------- \n Converted To LB By Zenverel Syvorio")]
  public class maxCamera : LogicBlock {
    [Parameter(VariableType.Input, typeof(Transform), Name="Camera")]
    public Variable _camera;
    [Parameter(VariableType.Input, typeof(Transform), Name="Target")]
    public Variable _target;
    [Parameter(VariableType.Input, typeof(Vector3), Name="Target Offset")]
    public Variable _targetOffset;
    [Parameter(VariableType.Input, typeof(float), Name="Distance")]
    public Variable _distance;
    [Parameter(VariableType.Input, typeof(Vector2), Name="Distance Limit")]
    public Variable _distanceLimit;
    [Parameter(VariableType.Input, typeof(Vector2), Name="Sensitivity")]
    public Variable _Speed;
    [Parameter(VariableType.Input, typeof(Vector2), Name="Y Limit")]
    public Variable _yLimit;
    [Parameter(VariableType.Input, typeof(float), Name="Pan Speed")]
    public Variable _panSpeed;
    [Parameter(VariableType.Input, typeof(int), Name="Zoom Rate")]
    public Variable _zoomRate;
    [Parameter(VariableType.Input, typeof(float), Name="Zoom Damp")]
    public Variable _zoomDampening;
    [Parameter(VariableType.Output, typeof(string), Name="Error")]
    public Variable error;

    /// <summary>
    /// Accumulated yaw and pitch in degrees; they persist between Move calls so each orbit drag
    /// adds to the previous angle.
    /// </summary>
    private float   xDeg                     = 0.0f;
    private float   yDeg                     = 0.0f;
    private float   currentDistance;
    private float   desiredDistance;
    private Quaternion currentRotation;
    private Quaternion desiredRotation;
    private Quaternion rotation;
    private Vector3 position;
    public override void Awake(){
      if (!Application.isPlaying) return;
      this.Init ();
    }
    public void Init () {
      Transform cam = _camera.Value as Transform;
      Transform tgt = _target.Value as Transform;
      float dist = (float)_distance.Value;
      if (cam == null)
      {
        cam = Camera.main.transform;
        _camera.Value = cam;
      }
      if (tgt == null)
      {
      // Creates a target Distance units in front of the camera so there is always a point to orbit
      // and pan.
      GameObject g = new GameObject("Cam Target");
        g.transform.position = cam.position + (cam.forward * dist);
        tgt = g.transform;
        _target.Value = tgt;
      }

      // The working distance comes from the real positions, so the Distance input only matters
      // when a target had to be created.
      dist = Vector3.Distance (cam.position, tgt.position);
      
      currentDistance = dist;
      desiredDistance = dist;
      _distance.Value = dist;
      
      position = cam.position;
      rotation = cam.rotation;
      currentRotation = cam.rotation;
      desiredRotation = cam.rotation;
      
      // Signed angles, so a camera turned left or pitched up starts from its own yaw and pitch.
      xDeg = Vector3.SignedAngle(Vector3.right, cam.right, Vector3.up );
      yDeg = Vector3.SignedAngle(Vector3.up,cam.up, cam.right );
    }                  
[EntryTrigger("Do")]
public void Move () {
    error.Value = "start";
    Transform cam = _camera.Value as Transform;
    Transform tgt = _target.Value as Transform;
    Vector3 targetOffset = (Vector3)_targetOffset.Value;
    Vector2 distanceLimit = (Vector2)_distanceLimit.Value;
    Vector2 Speed = (Vector2)_Speed.Value;
    Vector2 yLimit = (Vector2)_yLimit.Value;
    int zoomRate = (int)_zoomRate.Value;
    float panSpeed = (float)_panSpeed.Value;
    float zoomDampening = (float)_zoomDampening.Value;
    error.Value = "nothing";
     // The Alt+Ctrl check must come before the Alt-only check, or the zoom gesture would be read
     // as an orbit.
     if (Input.GetMouseButton(2) &&  Input.GetKey(KeyCode.LeftAlt) &&  Input.GetKey(KeyCode.LeftControl)){
        // Scaling by the current distance makes zoom steps proportional, so the camera moves
        // faster when far away and slower when close.
        desiredDistance -= Input.GetAxis("Mouse Y") * Time.deltaTime * zoomRate*0.125f * Mathf.Abs(desiredDistance);
        error.Value = "Zooming";
    }
            else if (Input.GetMouseButton(2) && Input.GetKey(KeyCode.LeftAlt)){
       xDeg += Input.GetAxis("Mouse X") * Speed.x * 0.02f;
                    yDeg -= Input.GetAxis("Mouse Y") * Speed.y * 0.02f;

       yDeg = math.ClampAngle(yDeg, yLimit.x, yLimit.y);

       desiredRotation = Quaternion.Euler(yDeg, xDeg, 0);
       currentRotation = cam.rotation;

       // Eases from the camera's present rotation toward the target angles; with deltaTime 0.02
       // and damping 5 it covers 10% of the gap per call.
       rotation = Quaternion.Lerp(currentRotation, desiredRotation, Time.deltaTime * zoomDampening);
       cam.rotation = rotation;
       error.Value = "Rotating";
    }
            // otherwise if middle mouse is selected, we pan by way of transforming the target in screenspace
            else if (Input.GetMouseButton(2))
            {
       // Matching the target's rotation to the camera makes the local Translate move it along the
       // camera's right, so the drag follows the screen.
       tgt.rotation=cam.rotation;
                tgt.Translate(Vector3.right * -Input.GetAxis("Mouse X") * panSpeed );
                tgt.Translate(cam.up * -Input.GetAxis("Mouse Y") * panSpeed,Space.World );
       error.Value = "Draging";
            }            
         desiredDistance -= Input.GetAxis("Mouse ScrollWheel") * Time.deltaTime * zoomRate * Mathf.Abs(desiredDistance);
         desiredDistance= Mathf.Clamp(desiredDistance, distanceLimit.x, distanceLimit.y);
         // Distance eases toward the clamped desired value on every call, so a zoom keeps settling
         // after input stops.
         currentDistance = Mathf.Lerp(currentDistance, desiredDistance, Time.deltaTime * zoomDampening);
         error.Value = "Zooming";
    // Uses the rotation last set while orbiting, or the starting camera rotation, so panning and
    // zooming do not change the view angle.
    position = tgt.position - (rotation * Vector3.forward * currentDistance + targetOffset);
    cam.position = position;
    error.Value = "Done";
    this.ActivateTrigger("Moved");
}
    /// <summary>
    /// Defaults include a 0.6 to 20 distance range and pitch limited to ±80°.
    /// </summary>
    public override void OnInitializeDefaultData(){
      RegisterOutputTrigger("Moved");
      _distance.Value= 5f;
      _distanceLimit.Value=new Vector2 (0.6f, 20f);
      _Speed.Value=new Vector2 (200f, 200f);
      _yLimit.Value=new Vector2 (-80f, 80f);
      _zoomRate.Value= 40;
      _panSpeed.Value= 0.3f ;
      _zoomDampening.Value= 5f;      
    }
  }
}

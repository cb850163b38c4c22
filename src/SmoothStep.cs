/*
 * Clamps Value into the Minimum..Maximum range, normalizes it to 0..1 and applies the smoothstep
 * cubic, giving an eased fraction rather than a value inside the range.
 */
using System;
using UnityEngine;
using Antares.Vizio.Runtime;
namespace Unify {
  /// <summary>
  /// This class is an extension to Unity Math functions.
  /// </summary>
  [VisualLogicBlockDescription("Works like Lerp, but has ease-in and ease-out of the values.\n ---------------- \n Converted To LB By Zenverel Syvorio", Url = "http://www.unifycommunity.com/Unify/index.php?title=Mathfx#Usage")]
  [VisualLogicBlock("SmoothStep", "Unify/Math", ParentName="Mathfx")]
  public class SmoothStep : LogicBlock {
    [Parameter(VariableType.Input, typeof(float), Name="Value")]
    public Variable value;
    [Parameter(VariableType.Input, typeof(float), Name="Minimum")]
    public Variable start;
    [Parameter(VariableType.Input, typeof(float), Name="Maximum")]
    public Variable end;
    [Parameter(VariableType.Output, typeof(float), Name="Result")]
    public Variable result;
    [EntryTrigger("SmoothStep")]
    public void Culc () {
      ///// Clamps the value
      float value = (float)this.value.Value;
      float start = (float)this.start.Value;
      float end = (float)this.end.Value;
      value= Mathf.Clamp (value, start, end);
      ///// Interpolates between min and max with smoothing at the limits.       
      float v = (value - start) / (end - start);
      // The output stays in 0..1 and is not scaled back to the range; with 0..10 and Value 2.5, v
      // = 0.25 gives 0.15625, and Value 5 gives 0.5.
      result.Value= (-2 * v * v * v + 3 * v * v);
      this.ActivateTrigger ();
    }
    public override void OnInitializeDefaultData(){
      RegisterOutputTrigger("Done");              
    }
  }
}

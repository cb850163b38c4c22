/*
 * Eases from Start to End with a damped overshoot: the input is clamped to 0..1, bent by a sine
 * wave whose amplitude shrinks toward one, then mapped onto the range.
 */
using System;
using UnityEngine;
using Antares.Vizio.Runtime;
namespace Unify {
  /// <summary>
  /// This class is an extension to Unity Math functions.
  /// </summary>
  [VisualLogicBlock("Berp", "Unify/Math", ParentName="Mathfx")]
  [VisualLogicBlockDescription("Short for 'boing-like interpolation', this method will first overshoot, then waver back and forth around the end value before coming to a rest.\n ---------------- \n Converted To LB By Zenverel Syvorio", Url = "http://www.unifycommunity.com/Unify/index.php?title=Mathfx#Usage")]
  public class Berp : LogicBlock {
    [Parameter(VariableType.Input, typeof(float), Name="Value")]
    public Variable value;
    [Parameter(VariableType.Input, typeof(float), Name="Start")]
    public Variable start;
    [Parameter(VariableType.Input, typeof(float), Name="End")]
    public Variable end;
    [Parameter(VariableType.Output, typeof(float), Name="Result")]
    public Variable result;
    [EntryTrigger("Berp")]
    public void Culc () {
      // Clamping means inputs below 0 or above 1 give Start or End rather than extending the
      // wobble.
      float value = Mathf.Clamp01((float)this.value.Value);
      float start = (float)this.start.Value;
      float end = (float)this.end.Value;
      // The Pow(1 - value) factor fades the wobble and the last factor scales the curve; Value 0
      // yields 0 here and Value 1 yields exactly 1, so the ends land on Start and End.
      value = (Mathf.Sin(value * Mathf.PI * (0.2f + 2.5f * value * value * value)) * Mathf.Pow(1f - value, 2.2f) + value) * (1f + (1.2f * (1f - value)));
      result.Value= start + (end - start) * value;
      this.ActivateTrigger ();
    }
    public override void OnInitializeDefaultData(){
      RegisterOutputTrigger("Done");              
    }
  }
}

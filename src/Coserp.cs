/*
 * Interpolates from Start to End along a quarter cosine, so the output moves slowly near Value 0
 * and fastest near Value 1.
 */
using System;
using UnityEngine;
using Antares.Vizio.Runtime;
namespace Unify {
  /// <summary>
  /// This class is an extension to Unity Math functions.
  /// </summary>
  [VisualLogicBlockDescription("Similar to Sinerp, except it eases in, when value is near zero, instead of easing out (and uses cosine instead of sine).\n ---------------- \n Converted To LB By Zenverel Syvorio", Url = "http://www.unifycommunity.com/Unify/index.php?title=Mathfx#Usage")]
  [VisualLogicBlock("Coserp", "Unify/Math", ParentName="Mathfx")]
  public class Coserp : LogicBlock {
    [Parameter(VariableType.Input, typeof(float), Name="Value")]
    public Variable value;
    [Parameter(VariableType.Input, typeof(float), Name="Start")]
    public Variable start;
    [Parameter(VariableType.Input, typeof(float), Name="End")]
    public Variable end;
    [Parameter(VariableType.Output, typeof(float), Name="Result")]
    public Variable result;
    [EntryTrigger("Coserp")]
    public void Culc () {
      float value = (float)this.value.Value;
      float start = (float)this.start.Value;
      float end = (float)this.end.Value;
      // Value 0.5 gives t = 1 - cos(45°) ≈ 0.29; Value itself is not clamped, but Mathf.Lerp
      // clamps t to 0..1, so the result stays between Start and End.
      result.Value= Mathf.Lerp(start,end,1.0f - Mathf.Cos(value * Mathf.PI * 0.5f));
      this.ActivateTrigger ();
    }
    public override void OnInitializeDefaultData(){
      RegisterOutputTrigger("Done");              
    }
  }
}

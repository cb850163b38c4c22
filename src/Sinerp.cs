/*
 * Interpolates from Start to End along a quarter sine, so the output moves fastest near Value 0
 * and eases into End as Value nears 1.
 */
using System;
using UnityEngine;
using Antares.Vizio.Runtime;
namespace Unify {
  /// <summary>
  /// This class is an extension to Unity Math functions.
  /// </summary>
  [VisualLogicBlockDescription("Short for 'sinusoidal interpolation', this method will interpolate while easing around the end, when value is near one.\n ---------------- \n Converted To LB By Zenverel Syvorio", Url = "http://www.unifycommunity.com/Unify/index.php?title=Mathfx#Usage")]
  [VisualLogicBlock("Sinerp", "Unify/Math", ParentName="Mathfx")]
  public class Sinerp : LogicBlock {
    [Parameter(VariableType.Input, typeof(float), Name="Value")]
    public Variable value;
    [Parameter(VariableType.Input, typeof(float), Name="Start")]
    public Variable start;
    [Parameter(VariableType.Input, typeof(float), Name="End")]
    public Variable end;
    [Parameter(VariableType.Output, typeof(float), Name="Result")]
    public Variable result;
    [EntryTrigger("Sinerp")]
    public void Culc () {
      float value = (float)this.value.Value;
      float start = (float)this.start.Value;
      float end = (float)this.end.Value;
      // Value 0.5 gives t = sin(45°) ≈ 0.71; Value is not clamped, but Mathf.Lerp clamps t, so the
      // result stays between Start and End.
      result.Value= Mathf.Lerp(start,end,Mathf.Sin(value * Mathf.PI * 0.5f));
      this.ActivateTrigger ();
    }
    public override void OnInitializeDefaultData(){
      RegisterOutputTrigger("Done");              
    }
  }
}

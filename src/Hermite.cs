/*
 * Interpolates from Start to End with the cubic 3v² - 2v³, whose slope is zero at both ends, so
 * motion eases in and out.
 */
using System;
using UnityEngine;
using Antares.Vizio.Runtime;
namespace Unify {
  /// <summary>
  /// This class is an extension to Unity Math functions.
  /// </summary>
  [VisualLogicBlock("Hermite", "Unify/Math", ParentName="Mathfx")]
  [VisualLogicBlockDescription("This method will interpolate while easing in and out at the limits.\n ---------------- \n Converted To LB By Zenverel Syvorio", Url = "http://www.unifycommunity.com/Unify/index.php?title=Mathfx#Usage")]
  public class Hermite : LogicBlock {
    [Parameter(VariableType.Input, typeof(float), Name="Value")]
    public Variable value;
    [Parameter(VariableType.Input, typeof(float), Name="Start")]
    public Variable start;
    [Parameter(VariableType.Input, typeof(float), Name="End")]
    public Variable end;
    [Parameter(VariableType.Output, typeof(float), Name="Result")]
    public Variable result;
    [EntryTrigger("Hermite")]
    public void Culc () {
      float value = (float)this.value.Value;
      float start = (float)this.start.Value;
      float end = (float)this.end.Value;
      // Value 0.25 gives t = 0.0625 × 2.5 ≈ 0.156 and Value 0.5 gives exactly 0.5; Mathf.Lerp
      // clamps t, so out-of-range Values land on Start or End.
      result.Value= Mathf.Lerp(start,end,value * value * (3.0f - 2.0f * value));
      this.ActivateTrigger ();
    }
    public override void OnInitializeDefaultData(){
      RegisterOutputTrigger("Done");              
    }
  }
}

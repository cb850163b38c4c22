/*
 * ClampAngle folds an angle past ±360 back by one turn, then clamps it to the given limits.
 */
using UnityEngine;

namespace Unify {
  class math {
    public static float ClampAngle (  float angle ,   float min  ,   float max  ){
      if  (angle < -360F) angle += 360F;
      if (angle >  360F) angle -= 360F;
      return Mathf.Clamp (angle, min, max);
    }
    public static string signature = "\n ---------------- \n Converted To LB By Zenverel Syvorio";
  }
}

/*
 * Shows one tile of a sprite-sheet texture on a material by setting the named texture property's
 * offset and scale, with the tile chosen from elapsed game time and a frame rate.
 * OnInitializeDefaultData registers "Done" and "Error" and defaults the property name to
 * "_MainTex". Culc fires "Error" on a null material; otherwise it updates that same material and
 * outputs it.
 */
using UnityEngine;
using Antares.Vizio.Runtime;
namespace Unify {
  /// <summary>
  /// animates a texture containing tiles of an animation. You can give it a framerate to determine the speed of the animation and set how many tiles on x, y there are.
  /// </summary>
  [VisualLogicBlockDescription("animates a texture containing tiles of an animation. You can give it a framerate to determine the speed of the animation and set how many tiles on x, y there are.\n ---------------- \n Converted To LB By Zenverel Syvorio", Url = "http://www.unifycommunity.com/Unify/index.php?title=Animating_Tiled_texture#Usage")]
  [VisualLogicBlock("Animating Tiled", "Unify/Animator", ParentName="Material")]
  public class AnimTiled : LogicBlock {
    [Parameter(VariableType.Input, typeof(Material), Name="Material")]
    public Variable inMat;
    [Parameter(VariableType.Input, typeof(Vector2), Name="Rows(x) And Colums(y)")]
    public Variable _rc;
    [Parameter(VariableType.Input, typeof(float), Name="Frames Per Second")]
    public Variable fps;
    [Parameter(VariableType.Input, typeof(string), Name="Texture")]
    public Variable name;
    [Parameter(VariableType.Output, typeof(Material), Name="Material")]
    public Variable result;
    [EntryTrigger("Animate")]
    public void Culc () {
      Material result = (Material)inMat.Value;
      if (result == null) {
        this.ActivateTrigger ("Error");
        return;
      }
      Vector2 rc = (Vector2)_rc.Value;
      string texName = (string)name.Value;
      float frameIndex = Time.time * (float)fps.Value;
      // Wraps the running frame count into the tile count; with rc (4, 2), fps 10 and Time.time
      // 3.5, 35 % 8 gives frame 3.
      frameIndex %= (rc.x * rc.y);
      Vector2 scale = new Vector2 (1.0f / rc.x, 1f / rc.y);
      // Frame 3 in a 4-wide grid gives column 3 here and row 0 on the next line.
      int uIndex = (int)(frameIndex % rc.x);
      int vIndex = (int)(frameIndex / rc.x);
      // Rows are counted from the top while UV y grows upward, so row 0 of a 2-row sheet sits at y
      // offset 1 - 0.5 = 0.5.
      Vector2 offset = new Vector2 (uIndex * scale.x, 1f - scale.y - (vIndex * scale.y));
      result.SetTextureOffset (texName, offset);
      result.SetTextureScale (texName, scale);
      this.result.Value= result;
      this.ActivateTrigger ();
    }
    public override void OnInitializeDefaultData(){
      RegisterOutputTrigger("Done");              
      RegisterOutputTrigger("Error");                    
      this.name.Value= "_MainTex";
    }
  }
}

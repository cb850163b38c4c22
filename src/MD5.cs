using System;
using UnityEngine;
using Antares.Vizio.Runtime;
namespace Unify {
  /// <summary>
  /// This C# code snippet generates an MD5 hash for an input string. The formatting will match the output of PHP's md5() function.
  /// </summary>
  [VisualLogicBlock("MD5", "Unify/Convertor", ParentName="String")]
  [VisualLogicBlockDescription("This C# code snippet generates an MD5 hash for an input string. The formatting will match the output of PHP's md5() function.\n ---------------- \n Converted To LB By Zenverel Syvorio", Url = "http://www.unifycommunity.com/Unify/index.php?title=MD5")]
  public class MD5 : LogicBlock {
    [Parameter(VariableType.Input, typeof(string), Name="Value")]
    public Variable value;
    [Parameter(VariableType.Output, typeof(string), Name="Result")]
    public Variable result;
    [EntryTrigger("MD5")]
    public void Culc () {
      // A null Value makes GetBytes throw.
      string text = (string)value.Value;
      System.Text.UTF8Encoding ue = new System.Text.UTF8Encoding ();
      // Text is hashed as UTF-8 bytes, so the digest depends on that encoding.
      byte[] bytes = ue.GetBytes (text);

      // hash bytes
      System.Security.Cryptography.MD5CryptoServiceProvider md5 = new System.Security.Cryptography.MD5CryptoServiceProvider ();
      byte[] hashBytes = md5.ComputeHash (bytes);

      // make a string of the hash
      string hashString = "";
      for (int i = 0; i < hashBytes.Length; ++i) {
        // Each byte becomes two lowercase hex digits; 0x0a gives "a" from Convert and "0a" after
        // padding.
        hashString += Convert.ToString (hashBytes [i], 16).PadLeft (2, '0');
      }

      // pad to 32 characters
      text = hashString.PadLeft (32, '0');
      this.result.Value= text;
      this.ActivateTrigger ();
    }
    public override void OnInitializeDefaultData(){
      RegisterOutputTrigger("Done");              
    }
  }
}

using UnityEngine;
using Antares.Vizio.Runtime;

namespace Unify {
    [VisualLogicBlockDescription("\n ---------------- \n By Zenverel Syvorio")]
    [VisualLogicBlock("For i to n", "Unify/Array", ParentName = "Loop")]
    public class ForItoN : LogicBlock {

        [Parameter(VariableType.Input, typeof(int), Name = "First Number")]
        public Variable inI;

        [Parameter(VariableType.Input, typeof(int), Name = "Last Number")]
        public Variable inN;

        [Parameter(VariableType.Input, typeof(int), Name = "Step",Show = false)]
        public Variable step;

        [Parameter(VariableType.Output, typeof(int), Name = "Length")]
        public Variable len;

        [Parameter(VariableType.Output, typeof(int), Name = "Real Index")]
        public Variable outRI;

        [Parameter(VariableType.Output, typeof(int), Name = "Index")]
        public Variable out0;

        [EntryTrigger("For")]
        public void For() {
            int i = (int)inI.Value;
                int n = (int)inN.Value;
            int steps = (int)step.Value;
            // First equal to Last is an error, and so is a Step of zero or less when First is below
            // Last, as the loop would never end; when First is greater than Last, the loop body
            // never runs, yet Start and End Loop still fire and Length is negative.
            int ln = n - i;
            if(ln == 0 || (ln > 0 && steps <= 0)) {
                ActivateTrigger("Error");
                return;
            }
            ActivateTrigger("On Start");
                // Last Number is excluded; First 2, Last 5 gives Real Index 2,3,4 and Index 0,1,2.
                for (int j = i; j < n; j += steps) {
                    outRI.Value = j;
                    out0.Value = j - i;
                    ActivateTrigger("Next");
                }
            // Length is Last minus First, not the number of iterations, so a Step of 2 over 0 to 5
            // still reports 5 for three passes.
            len.Value = ln;
            ActivateTrigger("End Loop");
        }
       
        public override void OnInitializeDefaultData() {
            RegisterOutputTrigger("On Start");
            RegisterOutputTrigger("Next");
            RegisterOutputTrigger("End Loop");
            RegisterOutputTrigger("Error");
            step.Value = 1;
        }
    }
}

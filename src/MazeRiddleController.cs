using UnityEngine;
using AC;

public class MazeRiddleController : MonoBehaviour
{
    /// <summary>
    /// IDs of the local string variables holding each riddle's spelled-out numbers.
    /// </summary>
    int RiddleVar0 = 5, RiddleVar1 = 6, RiddleVar2 = 7, RiddleVar3 = 8, RiddleVar4=9, RiddleVar5=10, RiddleVar6=11, RiddleVar7=12, RiddleVar8=13, RiddleVar9=14;
    int RiddleSolutionVar = 15;
    

    private bool MustRandomizeRiddle()
    {
        // Local variable 21 set to true keeps the previous riddle values.
        return !AC.LocalVariables.GetBooleanValue(21);
    }

    private void CalcRiddleLevel1Riddle0()
    {
        if (!MustRandomizeRiddle())
            return;

        /***Riddle: “Ankra is [randomVariable1] years older than [randomVariable2], in 4 years how old will she be?”***/
        int randomVariable1 = UnityEngine.Random.Range(25, 30); 
        int randomVariable2 = UnityEngine.Random.Range(2, 6);
        
        int solution = randomVariable1 + randomVariable2;

        AC.LocalVariables.SetIntegerValue(RiddleSolutionVar, solution);
        AssignVar(RiddleVar0, randomVariable1);
        AssignVar(RiddleVar1, randomVariable2);
    }

    private void CalcRiddleLevel1Riddle1()
    {
        if (!MustRandomizeRiddle())
            return;

        /***Riddle: “Ankra is 7 years older than her daughter, in [randomVariable] years how old will her daughter be?”***/
        int randomVariable1 = 7;
        int randomVariable2 = UnityEngine.Random.Range(2, 6);

        int solution = randomVariable1 + randomVariable2;

        AC.LocalVariables.SetIntegerValue(RiddleSolutionVar, solution);
        AssignVar(RiddleVar0, randomVariable1);
        AssignVar(RiddleVar1, randomVariable2, true);
    }

    private void CalcRiddleLevel1Riddle2()
    {
        if (!MustRandomizeRiddle())
            return;

        /***Riddle: “Ankra is [randomVariable1] years older than her daughter, in 1 year how old will be?”***/
        int randomVariable1 = UnityEngine.Random.Range(4, 8);

        // 4 to 7 plus 1 gives answers from 5 to 8.
        int solution = 1 + randomVariable1;

        AC.LocalVariables.SetIntegerValue(RiddleSolutionVar, solution);
        AssignVar(RiddleVar0, randomVariable1, true);
    }

    private void CalcRiddleLevel1Riddle3()
    {
        if (!MustRandomizeRiddle())
            return;

        /***Riddle: “Ankra has [randomVariable1] children. Fortunately, the eldest is only 1, how old will the eldest be in 1 year? ***/

        int yearsToAdd = 1;
        // The nested range bounds the inner one first, e.g. inner 3 allows only 2, so small values
        // are most likely; answers run from 3 to 19.
        int randomVariable1 = UnityEngine.Random.Range(2, UnityEngine.Random.Range(3, 20));

        int solution = yearsToAdd+ randomVariable1;

        AC.LocalVariables.SetIntegerValue(RiddleSolutionVar, solution);
        AssignVar(RiddleVar0, randomVariable1);
    }

    private void CalcRiddleLevel2Riddle0()
    {
        if (!MustRandomizeRiddle())
            return;

        /***Riddle: “Your friends are asking for advice for the babysitting, Ankra is [randomVariable1] years old and had just got rid of the diaper, she was more relaxed too, sleeping only [randomVariable2] hours. Now that Ankra is 15 months old, how many hours is she sleeping?”***/

        int randomVariable1 = UnityEngine.Random.Range(3, 50);
        int randomVariable2 = UnityEngine.Random.Range(11, 20);
        int randomVariable3 = UnityEngine.Random.Range(2, 40);
        // randomVariable1 is above 2, which the outer range ensures; at a randomVariable2 of 11
        // the range is empty and gives 1.
        int randomVariable4 = UnityEngine.Random.Range(2, randomVariable1);
        int randomVariable5 = UnityEngine.Random.Range(1, randomVariable2-10);

        // E.g. 10 + 12 + 5 + 4 - 1 gives 30.
        int solution = randomVariable1 + randomVariable2 + randomVariable3 + randomVariable4 - randomVariable5;

        AC.LocalVariables.SetIntegerValue(RiddleSolutionVar, solution);
        AssignVar(RiddleVar0, randomVariable1, true);
        AssignVar(RiddleVar1, randomVariable2);
        AssignVar(RiddleVar2, randomVariable3);
        AssignVar(RiddleVar3, randomVariable4);
        AssignVar(RiddleVar4, randomVariable5);
    }

    private void CalcRiddleLevel2Riddle1()
    {
        if (!MustRandomizeRiddle())
            return;

        /***Riddle: “Ankra is [randomVariable1] years older than her daughter. She is [randomVariable2]. She also has a Son, [randomVariable3] years younger than her daughter, how old is Ankra’s son?” ***/
        int timeAfter = 1;
        int randomVariable1 = UnityEngine.Random.Range(5, 120);
        // The inner range needs randomVariable1 - 1 above 2; with 5 to 119 it always is.
        int randomVariable2 = UnityEngine.Random.Range(2, UnityEngine.Random.Range(2, randomVariable1 - 1));
        int randomVariable3 = UnityEngine.Random.Range(2, 5);

        // E.g. 1 + 20 - 6 + 3 gives 18.
        int solution = timeAfter + randomVariable1 - randomVariable2 + randomVariable3;

        AC.LocalVariables.SetIntegerValue(RiddleSolutionVar, solution);
        AssignVar(RiddleVar0, randomVariable1);
        AssignVar(RiddleVar1, randomVariable2, true);
        AssignVar(RiddleVar2, randomVariable3);
    }

    private void CalcRiddleLevel2Riddle2()
    {
        if (!MustRandomizeRiddle())
            return;

        /***Riddle: “Ankra has [randomVariable1], Diana, [randomVariable2] years younger than her. How old is Diana?” ***/

        int randomVariable1 = UnityEngine.Random.Range(10, 70);
        // Keeps randomVariable2 below randomVariable1 - 4, so the answer is at least 5.
        int randomVariable2 = UnityEngine.Random.Range(2, UnityEngine.Random.Range(2, randomVariable1 - 4));

        int solution = randomVariable1 - randomVariable2;

        AC.LocalVariables.SetIntegerValue(RiddleSolutionVar, solution);
        AssignVar(RiddleVar0, randomVariable1);
        AssignVar(RiddleVar1, randomVariable2);
    }

    private void CalcRiddleLevel2Riddle3()
    {
        if (!MustRandomizeRiddle())
            return;

        /***Riddle: “Ankra is [randomVariable1] years older than her daughter. In [randomVariable2] years Ankra’s older Son will be [randomVariable3] years older than his sister, how old will be Ankra’s son be in [randomVariable4] years?”***/

        int timeAfter = 1;
        int randomVariable1 = UnityEngine.Random.Range(6, 12);
        int randomVariable2 = UnityEngine.Random.Range(5, 12);
        // The inner upper bound runs from 5 to 10, so randomVariable3 stays between 2 and 8.
        int randomVariable3 = UnityEngine.Random.Range(2, UnityEngine.Random.Range(2, randomVariable1 - 1));

        // E.g. 1 + 8 + 7 - 3 gives 13.
        int solution = timeAfter + randomVariable1 + randomVariable2 - randomVariable3;

        AC.LocalVariables.SetIntegerValue(RiddleSolutionVar, solution);
        AssignVar(RiddleVar0, randomVariable1);
        AssignVar(RiddleVar1, randomVariable2, true);
        AssignVar(RiddleVar2, randomVariable3);
    }
    private void CalcRiddleLevel3Riddle0()
    {
        if (!MustRandomizeRiddle())
            return;

        /***Riddle: “You have 2 candles, 5 crystals and 2 enigmas are there any other orange stones effective against her?” ***/

        int solution = 7;

        AC.LocalVariables.SetIntegerValue(RiddleSolutionVar, solution);
    }

    private void CalcRiddleLevel3Riddle1()
    {
        if (!MustRandomizeRiddle())
            return;

        /***Riddle: “Why did Diana leave her mother?” ***/
        int solution = 32;

        AC.LocalVariables.SetIntegerValue(RiddleSolutionVar, solution);
    }

    void AssignVar(int varId, int value, bool ucFirst = false)
    {
        // Numbers are stored spelled out as localized text, not as digits.
        string stringVal = GetComponent<MazeRiddleNumbers>().GetNumberString(value, ucFirst);
        AC.LocalVariables.SetStringValue(varId, stringVal);
    }
    
    /// <summary>
    /// Sets all ten text slots to the spelled-out form of zero.
    /// </summary>
    private void InitVars()
    {
        AssignVar(RiddleVar0, 0);
        AssignVar(RiddleVar1, 0);
        AssignVar(RiddleVar2, 0);
        AssignVar(RiddleVar3, 0);
        AssignVar(RiddleVar4, 0);
        AssignVar(RiddleVar5, 0);
        AssignVar(RiddleVar6, 0);
        AssignVar(RiddleVar7, 0);
        AssignVar(RiddleVar8, 0);
        AssignVar(RiddleVar9, 0);
    }
    

}

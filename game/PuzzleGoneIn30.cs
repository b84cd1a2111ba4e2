using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Each person's number is their crossing time, and the total must not exceed totalTimePar.
/// </summary>
public class PuzzleGoneIn30 : Puzzle
{
   // The puzzle's entities. (These must be public variables for safety. But you shouldn't modify them in the Editor.)
   public Entity    person1;
   public Entity    person3;
   public Entity    person6;
   public Entity    person8;
   public Entity    person12;
   
   // The puzzle's rules. (These should correspond one to one with the puzzle rules below.)
   public PuzzleRule    ruleMustBeDoneLessThan30;

   public override HintSolution GetHintSolution()
   {
      List< Entity[] > lstSolution = new List< Entity[] >();

      // The times are 3, 3, 12, 1, 6, 1 and 3, which total 29. This is within a limit of 30.
      Entity[] moveListEntry00 = new Entity[ 2 ]{ person1, person3 };
      Entity[] moveListEntry01 = new Entity[ 1 ]{ person3 };
      Entity[] moveListEntry02 = new Entity[ 2 ]{ person8, person12 };
      Entity[] moveListEntry03 = new Entity[ 1 ]{ person1 };
      Entity[] moveListEntry04 = new Entity[ 2 ]{ person1, person6 };
      Entity[] moveListEntry05 = new Entity[ 1 ]{ person1 };
      Entity[] moveListEntry06 = new Entity[ 2 ]{ person1, person3 };

      lstSolution.Add( moveListEntry00 );
      lstSolution.Add( moveListEntry01 );
      lstSolution.Add( moveListEntry02 );
      lstSolution.Add( moveListEntry03 );
      lstSolution.Add( moveListEntry04 );
      lstSolution.Add( moveListEntry05 );
      lstSolution.Add( moveListEntry06 );

      return new HintSolution( lstSolution );
   }

   protected override bool IsWinConditionMet ()
   {
      // Finishing at exactly par still passes. The rule is announced with no entities because it
      // concerns the total time.
      if ( totalTime > totalTimePar )
      {
         AnnounceRuleViolation ( ruleMustBeDoneLessThan30, null );
         return false;
      }

      return base.IsWinConditionMet();
   }
}

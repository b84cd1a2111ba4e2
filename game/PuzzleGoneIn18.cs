using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Bridge-style puzzle. Each person's number is their crossing time, and the total must not exceed
/// totalTimePar.
/// </summary>
public class PuzzleGoneIn18 : Puzzle
{
   // The puzzle's entities. (These must be public variables for safety. But you shouldn't modify them in the Editor.)
   public Entity    person1;
   public Entity    person2;
   public Entity    person5;
   public Entity    person10;
   
   // The puzzle's rules. (These should correspond one to one with the puzzle rules below.)
   public PuzzleRule    ruleMustBeDoneLessThan18;

   public override HintSolution GetHintSolution()
   {
      List< Entity[] > lstSolution = new List< Entity[] >();

      // The times are 2, 1, 10, 2 and 2, which total 17.
      Entity[] moveListEntry00 = new Entity[ 2 ]{ person1, person2 };
      Entity[] moveListEntry01 = new Entity[ 1 ]{ person1 };
      Entity[] moveListEntry02 = new Entity[ 2 ]{ person5, person10 };
      Entity[] moveListEntry03 = new Entity[ 1 ]{ person2 };
      Entity[] moveListEntry04 = new Entity[ 2 ]{ person1, person2 };

      lstSolution.Add( moveListEntry00 );
      lstSolution.Add( moveListEntry01 );
      lstSolution.Add( moveListEntry02 );
      lstSolution.Add( moveListEntry03 );
      lstSolution.Add( moveListEntry04 );

      return new HintSolution( lstSolution );
   }

   protected override bool IsWinConditionMet ()
   {
      // The time check runs before the base win test, so an over-par finish reports the rule
      // instead of winning. A total exactly equal to par passes.
      if ( totalTime > totalTimePar )
      {
         // No entity is flagged, because the violation belongs to the whole run and not to any one
         // character.
         AnnounceRuleViolation ( ruleMustBeDoneLessThan18, null );
         return false;
      }

      return base.IsWinConditionMet();
   }
}

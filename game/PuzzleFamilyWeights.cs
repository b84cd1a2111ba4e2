/*
 * Holds a nine-step hint for a weight-limited raft crossing and adds one rule to the shipping
 * check. After the base check passes, CanShipIt adds up the fixed weight of each entity in the
 * vehicle. If the total goes over 100, it lists the entities aboard, announces the violation, and
 * refuses the crossing.
 */
using UnityEngine;
using System.Collections.Generic;

public class PuzzleFamilyWeights : Puzzle
{
   // The puzzle's entities. (These must be public variables for safety. But you shouldn't modify them in the Editor.)
   public Entity    weight90;
   public Entity    weight80;
   public Entity    weight60;
   public Entity    weight40;
   public Entity    weight20;
   public Entity    weight10;

   // The puzzle's rules. (These should correspond one to one with the puzzle rules below.)
   public PuzzleRule    ruleRaftExceed100Kg;

   public override HintSolution GetHintSolution()
   {
      List< Entity[] > lstSolution = new List< Entity[] >();

      Entity[] moveListEntry00 = new Entity[ 2 ]{ weight60, weight40 };
      Entity[] moveListEntry01 = new Entity[ 1 ]{ weight40 };
      Entity[] moveListEntry02 = new Entity[ 2 ]{ weight80, weight20 };
      Entity[] moveListEntry03 = new Entity[ 1 ]{ weight60 };
      Entity[] moveListEntry04 = new Entity[ 2 ]{ weight60, weight40 };
      Entity[] moveListEntry05 = new Entity[ 1 ]{ weight40 };
      Entity[] moveListEntry06 = new Entity[ 2 ]{ weight90, weight10 };
      Entity[] moveListEntry07 = new Entity[ 1 ]{ weight60 };
      Entity[] moveListEntry08 = new Entity[ 2 ]{ weight60, weight40 };

      lstSolution.Add( moveListEntry00 );
      lstSolution.Add( moveListEntry01 );
      lstSolution.Add( moveListEntry02 );
      lstSolution.Add( moveListEntry03 );
      lstSolution.Add( moveListEntry04 );
      lstSolution.Add( moveListEntry05 );
      lstSolution.Add( moveListEntry06 );
      lstSolution.Add( moveListEntry07 );
      lstSolution.Add( moveListEntry08 );

      return new HintSolution( lstSolution );
   }

   protected override bool CanShipIt ()
   {
      // Let's test our basic rule set first.
      // If the basic rules are not respected at all, return immediatly, so no rule exceptions can pass.
      if ( !base.CanShipIt() )
      {
         return false;
      }

      // Only entities whose zone is the vehicle itself are counted. Unlike the zone-based puzzles,
      // nothing is mapped to a destination shore here.
      int weightOnBoard = 0;
      int totalInBoard = 0;

      if ( weight90.GetZone() == vehicle )
      {
         weightOnBoard += 90;
         totalInBoard++;
      }

      if ( weight80.GetZone() == vehicle )
      {
         weightOnBoard += 80;
         totalInBoard++;
      }

      if ( weight60.GetZone() == vehicle )
      {
         weightOnBoard += 60;
         totalInBoard++;
      }

      if ( weight40.GetZone() == vehicle )
      {
         weightOnBoard += 40;
         totalInBoard++;
      }

      if ( weight20.GetZone() == vehicle )
      {
         weightOnBoard += 20;
         totalInBoard++;
      }

      if ( weight10.GetZone() == vehicle )
      {
         weightOnBoard += 10;
         totalInBoard++;
      }

      // The limit is strict, so a total of exactly 100 passes. Every pair in the hint (60+40,
      // 80+20, 90+10) totals exactly 100. A pair such as 90 and 20 gives 110 and is refused.
      if ( weightOnBoard > 100 )
      {
         // The array is sized from the count of the first pass. The checks below repeat that pass
         // in the same order, so each slot is filled once, heaviest entity first.
         Entity[] aux = new Entity[ totalInBoard ];
         int counter = 0;

         if ( weight90.GetZone() == vehicle )
         {
            aux[ counter++ ] = weight90;
         }

         if ( weight80.GetZone() == vehicle )
         {
            aux[ counter++ ] = weight80;
         }

         if ( weight60.GetZone() == vehicle )
         {
            aux[ counter++ ] = weight60;
         }

         if ( weight40.GetZone() == vehicle )
         {
            aux[ counter++ ] = weight40;
         }

         if ( weight20.GetZone() == vehicle )
         {
            aux[ counter++ ] = weight20;
         }

         if ( weight10.GetZone() == vehicle )
         {
            aux[ counter++ ] = weight10;
         }

         AnnounceRuleViolation ( ruleRaftExceed100Kg, aux );
         return false;
      }

      // Reached when the base rules hold and the load is 100 or less.
      return true;
   }
}

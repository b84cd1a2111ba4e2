using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Three gorillas and three humans. On either shore, gorillas may not outnumber humans while at
/// least one human is present there.
/// </summary>
public class PuzzleGorillasAndHumans : Puzzle
{
   // The puzzle's entities. (These must be public variables for safety. But you shouldn't modify them in the Editor.)
   public Entity    gorilla1;
   public Entity    gorilla2;
   public Entity    gorilla3;
   public Entity    human1;
   public Entity    human2;
   public Entity    human3;
	
   // The puzzle's rules. (These should correspond one to one with the puzzle rules below.)
   public PuzzleRule    ruleGorillaVsHuman;

   public override HintSolution GetHintSolution()
   {
      List< Entity[] > lstSolution = new List< Entity[] >();

      // This uses the classic missionaries-and-cannibals ordering. Two humans cross together only
      // once the far side already holds one gorilla.
      Entity[] moveListEntry00 = new Entity[ 2 ]{ gorilla3, gorilla2 };
      Entity[] moveListEntry01 = new Entity[ 1 ]{ gorilla3 };
      Entity[] moveListEntry02 = new Entity[ 2 ]{ gorilla3, gorilla1 };
      Entity[] moveListEntry03 = new Entity[ 1 ]{ gorilla3 };
      Entity[] moveListEntry04 = new Entity[ 2 ]{ human3, human2 };
      Entity[] moveListEntry05 = new Entity[ 2 ]{ human3, gorilla2 };
      Entity[] moveListEntry06 = new Entity[ 2 ]{ human3, human1 };
      Entity[] moveListEntry07 = new Entity[ 1 ]{ gorilla1 };
      Entity[] moveListEntry08 = new Entity[ 2 ]{ gorilla3, gorilla1 };
      Entity[] moveListEntry09 = new Entity[ 1 ]{ gorilla3 };
      Entity[] moveListEntry10 = new Entity[ 2 ]{ gorilla3, gorilla2 };

      lstSolution.Add( moveListEntry00 );
      lstSolution.Add( moveListEntry01 );
      lstSolution.Add( moveListEntry02 );
      lstSolution.Add( moveListEntry03 );
      lstSolution.Add( moveListEntry04 );
      lstSolution.Add( moveListEntry05 );
      lstSolution.Add( moveListEntry06 );
      lstSolution.Add( moveListEntry07 );
      lstSolution.Add( moveListEntry08 );
      lstSolution.Add( moveListEntry09 );
      lstSolution.Add( moveListEntry10 );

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

      // We'll make future zone comparisons easier by setting this variable.
      Zone zone_destination = vehicle.shore == farshore ? foreshore : farshore;

      // For each boat entity, check which zone they're located in.
      // If they're inside the boat, set their zone as being zone_destination (the zone the boat is heading for).
      Zone gorilla1Zone = gorilla1.GetZone() != vehicle ? gorilla1.GetZone() : zone_destination;
      Zone gorilla2Zone = gorilla2.GetZone() != vehicle ? gorilla2.GetZone() : zone_destination;
      Zone gorilla3Zone = gorilla3.GetZone() != vehicle ? gorilla3.GetZone() : zone_destination;
      Zone human1Zone = human1.GetZone() != vehicle ? human1.GetZone() : zone_destination;
      Zone human2Zone = human2.GetZone() != vehicle ? human2.GetZone() : zone_destination;
      Zone human3Zone = human3.GetZone() != vehicle ? human3.GetZone() : zone_destination;

      // --------------------------------------------------------------------------------------------------------------------------------
      // Do check 'when there are more gorillas than humans, the gorillas eat the humans'
      int gorillaInForeshore = 0;
      int humanInForeshore = 0;
      int gorillaInFarshore = 0;
      int humanInFarshore = 0;

      if ( gorilla1Zone == foreshore )
         gorillaInForeshore++;
      else
         gorillaInFarshore++;

      if ( gorilla2Zone == foreshore )
         gorillaInForeshore++;
      else
         gorillaInFarshore++;

      if ( gorilla3Zone == foreshore )
         gorillaInForeshore++;
      else
         gorillaInFarshore++;

      if ( human1Zone == foreshore )
         humanInForeshore++;
      else
         humanInFarshore++;

      if ( human2Zone == foreshore )
         humanInForeshore++;
      else
         humanInFarshore++;

      if ( human3Zone == foreshore )
         humanInForeshore++;
      else
         humanInFarshore++;

      // A shore with no humans is allowed to hold any number of gorillas. For example, 2 gorillas
      // with 1 human fails, but 3 gorillas with 0 humans passes.
      if ( gorillaInForeshore > humanInForeshore && humanInForeshore != 0 )
      {
         // Everyone on that shore is flagged, gorillas and humans alike. The array size equals
         // both counts added together.
         Entity[] aux = new Entity[ gorillaInForeshore + humanInForeshore ];
         int counter = 0;

         if ( gorilla1Zone == foreshore )
            aux[ counter++ ] = gorilla1;

         if ( gorilla2Zone == foreshore )
            aux[ counter++ ] = gorilla2;

         if ( gorilla3Zone == foreshore )
            aux[ counter++ ] = gorilla3;

         if ( human1Zone == foreshore )
            aux[ counter++ ] = human1;

         if ( human2Zone == foreshore )
            aux[ counter++ ] = human2;

         if ( human3Zone == foreshore )
            aux[ counter++ ] = human3;

         AnnounceRuleViolation ( ruleGorillaVsHuman, aux );
         return false;
      }

      if ( gorillaInFarshore > humanInFarshore && humanInFarshore != 0 )
      {
         Entity[] aux = new Entity[ gorillaInFarshore + humanInFarshore ];
         int counter = 0;

         // This side is tested against farshore by name. That matches the else-branches above only
         // because every zone has already been remapped to one of the two shores.
         if ( gorilla1Zone == farshore )
            aux[ counter++ ] = gorilla1;

         if ( gorilla2Zone == farshore )
            aux[ counter++ ] = gorilla2;

         if ( gorilla3Zone == farshore )
            aux[ counter++ ] = gorilla3;

         if ( human1Zone == farshore )
            aux[ counter++ ] = human1;

         if ( human2Zone == farshore )
            aux[ counter++ ] = human2;

         if ( human3Zone == farshore )
            aux[ counter++ ] = human3;

         AnnounceRuleViolation ( ruleGorillaVsHuman, aux );
         return false;
      }

      return true;
   }
}

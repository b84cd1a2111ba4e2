using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The classic farmer puzzle. The wolf may not be left with the cat, and the cat may not be left
/// with the mouse, unless the farmer is in the same zone.
/// </summary>
public class PuzzleFarmerWolfCatMouse : Puzzle
{
   // The puzzle's entities. (These must be public variables for safety. But you shouldn't modify them in the Editor.)
   public Entity    farmer;
   public Entity    wolf;
   public Entity    cat;
   public Entity    mouse;
	
   // The puzzle's rules. (These should correspond one to one with the puzzle rules below.)
   public PuzzleRule    ruleWolfVsCat;
   public PuzzleRule    ruleCatVsMouse;

   public override HintSolution GetHintSolution()
   {
      List< Entity[] > lstSolution = new List< Entity[] >();

      // The cat goes first and is brought back once, since it is the only animal that clashes with
      // both of the others.
      Entity[] moveListEntry00 = new Entity[ 2 ]{ farmer, cat };
      Entity[] moveListEntry01 = new Entity[ 1 ]{ farmer };
      Entity[] moveListEntry02 = new Entity[ 2 ]{ farmer, wolf };
      Entity[] moveListEntry03 = new Entity[ 2 ]{ farmer, cat };
      Entity[] moveListEntry04 = new Entity[ 2 ]{ farmer, mouse };
      Entity[] moveListEntry05 = new Entity[ 1 ]{ farmer };
      Entity[] moveListEntry06 = new Entity[ 2 ]{ farmer, cat };

      lstSolution.Add( moveListEntry00 );
      lstSolution.Add( moveListEntry01 );
      lstSolution.Add( moveListEntry02 );
      lstSolution.Add( moveListEntry03 );
      lstSolution.Add( moveListEntry04 );
      lstSolution.Add( moveListEntry05 );
      lstSolution.Add( moveListEntry06 );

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
      Zone farmerZone = farmer.GetZone() != vehicle ? farmer.GetZone() : zone_destination;
      Zone wolfZone = wolf.GetZone() != vehicle ? wolf.GetZone() : zone_destination;
      Zone catZone = cat.GetZone() != vehicle ? cat.GetZone() : zone_destination;
      Zone mouseZone = mouse.GetZone() != vehicle ? mouse.GetZone() : zone_destination;

      // --------------------------------------------------------------------------------------------------------------------------------
      // Do check 'The Wolf CANNOT be alone with the Cat'
      if ( farmerZone != wolfZone && wolfZone == catZone )
      {
         // The farmer is flagged along with the two animals, even though he is in the other zone.
         AnnounceRuleViolation ( ruleWolfVsCat, farmer, wolf, cat );
         return false;
      }

      // --------------------------------------------------------------------------------------------------------------------------------
      // Do check 'The Cat CANNOT be alone with the Mouse'
      if ( farmerZone != catZone && catZone == mouseZone )
      {
         AnnounceRuleViolation ( ruleCatVsMouse, farmer, cat, mouse );
         return false;
      }

      return true;
   }
}

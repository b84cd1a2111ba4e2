using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Rules for the two-baker puzzle with a dog, cat and fish. CanShipIt runs the basic rules first,
/// then the donut rules, then dog-cat, then cat-fish, and stops at the first violation so only one
/// rule is announced per attempt.
/// </summary>
public class PuzzleBakersDogCatFish : Puzzle
{
   // The puzzle's entities. (These must be public variables for safety. But you shouldn't modify them in the Editor.)
   public Entity    redBaker;
   public Entity    redDonuts1;
   public Entity    redDonuts2;
   public Entity    redDonuts3;
   public Entity    blueBaker;
   public Entity    blueDonuts1;
   public Entity    blueDonuts2;
   public Entity    blueDonuts3;
   public Entity    dog;
   public Entity    cat;
   public Entity    fish;
	
   // The puzzle's rules. (These should correspond one to one with the puzzle rules below.)
   public PuzzleRule    ruleRedBakerVsBlueDonuts;
   public PuzzleRule    ruleBlueBakerVsRedDonuts;
   public PuzzleRule    ruleWolfNotWithCat;
   public PuzzleRule    ruleCatNotWithFish;

   public override HintSolution GetHintSolution()
   {
      // Each entry is one crossing, listed in order, and the entries alternate direction starting
      // from the foreshore. Every entry here holds a baker, so no crossing is made without one.
      List< Entity[] > lstSolution = new List< Entity[] >();

      // The cat crosses first because it is the only animal that clashes with both of the others.
      Entity[] moveListEntry00 = new Entity[ 3 ]{ redBaker, blueBaker, cat };
      Entity[] moveListEntry01 = new Entity[ 2 ]{ redBaker, blueBaker };
      Entity[] moveListEntry02 = new Entity[ 3 ]{ redBaker, blueBaker, redDonuts1 };
      Entity[] moveListEntry03 = new Entity[ 2 ]{ redBaker, blueBaker };
      Entity[] moveListEntry04 = new Entity[ 3 ]{ redBaker, redDonuts2, redDonuts3 };
      Entity[] moveListEntry05 = new Entity[ 1 ]{ redBaker };
      Entity[] moveListEntry06 = new Entity[ 3 ]{ redBaker, dog, fish };
      Entity[] moveListEntry07 = new Entity[ 2 ]{ redBaker, cat };
      Entity[] moveListEntry08 = new Entity[ 3 ]{ redBaker, blueBaker, blueDonuts1 };
      Entity[] moveListEntry09 = new Entity[ 2 ]{ redBaker, blueBaker };
      Entity[] moveListEntry10 = new Entity[ 3 ]{ redBaker, blueBaker, blueDonuts2 };
      Entity[] moveListEntry11 = new Entity[ 2 ]{ redBaker, blueBaker };
      Entity[] moveListEntry12 = new Entity[ 3 ]{ redBaker, blueBaker, blueDonuts3 };
      Entity[] moveListEntry13 = new Entity[ 2 ]{ redBaker, blueBaker };
      Entity[] moveListEntry14 = new Entity[ 3 ]{ redBaker, blueBaker, cat };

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
      lstSolution.Add( moveListEntry11 );
      lstSolution.Add( moveListEntry12 );
      lstSolution.Add( moveListEntry13 );
      lstSolution.Add( moveListEntry14 );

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
      Zone redBakerZone = redBaker.GetZone() != vehicle ? redBaker.GetZone() : zone_destination;
      Zone blueBakerZone = blueBaker.GetZone() != vehicle ? blueBaker.GetZone() : zone_destination;
      Zone redDonuts1Zone = redDonuts1.GetZone() != vehicle ? redDonuts1.GetZone() : zone_destination;
      Zone redDonuts2Zone = redDonuts2.GetZone() != vehicle ? redDonuts2.GetZone() : zone_destination;
      Zone redDonuts3Zone = redDonuts3.GetZone() != vehicle ? redDonuts3.GetZone() : zone_destination;
      Zone blueDonuts1Zone = blueDonuts1.GetZone() != vehicle ? blueDonuts1.GetZone() : zone_destination;
      Zone blueDonuts2Zone = blueDonuts2.GetZone() != vehicle ? blueDonuts2.GetZone() : zone_destination;
      Zone blueDonuts3Zone = blueDonuts3.GetZone() != vehicle ? blueDonuts3.GetZone() : zone_destination;
      Zone dogZone = dog.GetZone() != vehicle ? dog.GetZone() : zone_destination;
      Zone catZone = cat.GetZone() != vehicle ? cat.GetZone() : zone_destination;
      Zone fishZone = fish.GetZone() != vehicle ? fish.GetZone() : zone_destination;

      // --------------------------------------------------------------------------------------------------------------------------------
      // Do check 'Red Baker NOT with Blue Donuts' and 'Blue Baker NOT with Red Donuts':
      if ( !CheckBakersAreOk ( redBaker, redDonuts1, redDonuts2, blueBaker, blueDonuts1, blueDonuts2, redBakerZone, redDonuts1Zone, redDonuts2Zone, blueBakerZone, blueDonuts1Zone, blueDonuts2Zone, ruleRedBakerVsBlueDonuts, ruleBlueBakerVsRedDonuts ) )
      {
         return false;
      }

      // This runs only if the first pair passed. A clash that involves donuts 2 is therefore
      // reported through the first call.
      if ( !CheckBakersAreOk ( redBaker, redDonuts2, redDonuts3, blueBaker, blueDonuts2, blueDonuts3, redBakerZone, redDonuts2Zone, redDonuts3Zone, blueBakerZone, blueDonuts2Zone, blueDonuts3Zone, ruleRedBakerVsBlueDonuts, ruleBlueBakerVsRedDonuts ) )
      {
         return false;
      }

      // --------------------------------------------------------------------------------------------------------------------------------
      // Do check 'The Dog CANNOT be alone with the Cat'
      if ( dogZone != redBakerZone && dogZone != blueBakerZone && dogZone == catZone )
      {
         // The rule field is named for a wolf but is used here for the dog.
         AnnounceRuleViolation ( ruleWolfNotWithCat, dog, cat );
         return false;
      }

      // --------------------------------------------------------------------------------------------------------------------------------
      // Do check 'The Cat CANNOT be alone with the Fish'
      if ( catZone != redBakerZone && catZone != blueBakerZone && catZone == fishZone )
      {
         AnnounceRuleViolation ( ruleCatNotWithFish, cat, fish );
         return false;
      }

      return true;
   }

   /// <summary>
   /// Fails when a baker ends up with the other baker's donuts while the other baker is away. The
   /// flagged entities are the baker plus whichever of the two donut sets are present.
   /// </summary>
   private bool CheckBakersAreOk ( Entity firstBaker, Entity firstDonuts1, Entity firstDonuts2,
                                   Entity secondBaker, Entity secondDonuts1, Entity secondDonuts2,
                                   Zone firstBakerNewZone, Zone firstDonuts1NewZone, Zone firstDonuts2NewZone,
                                   Zone secondBakerNewZone, Zone secondDonuts1NewZone, Zone secondDonuts2NewZone,
                                   PuzzleRule ruleFirstBakerVsOtherDonuts, PuzzleRule ruleSecondBakerVsOtherDonuts )
   {
      // --------------------------------------------------------------------------------------------------------------------------------
      // If first baker isnt at the same place of the second baker AND the donuts, check the first baker isnt with the donuts
      if ( firstBakerNewZone != secondBakerNewZone )
      {
         // ------------------------------------------------------------
         // Do check 'Red Baker NOT with Blue Donuts':
         if ( firstBakerNewZone == secondDonuts1NewZone && firstBakerNewZone == secondDonuts2NewZone )
         {
            AnnounceRuleViolation ( ruleFirstBakerVsOtherDonuts, firstBaker, secondDonuts1, secondDonuts2 );
            return false;
         }
         else if ( firstBakerNewZone == secondDonuts1NewZone )
         {
            AnnounceRuleViolation ( ruleFirstBakerVsOtherDonuts, firstBaker, secondDonuts1 );
            return false;
         }
         else if ( firstBakerNewZone == secondDonuts2NewZone )
         {
            AnnounceRuleViolation ( ruleFirstBakerVsOtherDonuts, firstBaker, secondDonuts2 );
            return false;
         }

         // ------------------------------------------------------------
         // Do check 'Blue Baker NOT with Red Donuts':
         if ( secondBakerNewZone == firstDonuts1NewZone && secondBakerNewZone == firstDonuts2NewZone )
         {
            AnnounceRuleViolation ( ruleSecondBakerVsOtherDonuts, secondBaker, firstDonuts1, firstDonuts2 );
            return false;
         }
         else if ( secondBakerNewZone == firstDonuts1NewZone )
         {
            AnnounceRuleViolation ( ruleSecondBakerVsOtherDonuts, secondBaker, firstDonuts1 );
            return false;
         }
         else if ( secondBakerNewZone == firstDonuts2NewZone )
         {
            AnnounceRuleViolation ( ruleSecondBakerVsOtherDonuts, secondBaker, firstDonuts2 );
            return false;
         }
      }

      return true;
   }
}

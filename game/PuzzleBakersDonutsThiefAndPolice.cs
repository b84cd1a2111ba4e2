/*
 * Checks a river-crossing puzzle with two bakers, their donuts, a thief and the police, and holds
 * a fixed hint sequence of seventeen steps. CanShipIt runs the base check first. It then works out
 * where every entity will be once the vehicle crosses, and tests two rules against that layout:
 * bakers and the other baker's donuts, then the thief and the police. The first broken rule is
 * reported through AnnounceRuleViolation together with the entities involved, and the crossing is
 * refused.
 */
using UnityEngine;
using System.Collections.Generic;

public class PuzzleBakersDonutsThiefAndPolice : Puzzle
{
   // The puzzle's entities. (These must be public variables for safety. But you shouldn't modify them in the Editor.)
   public Entity    redBaker;
   public Entity    redDonuts1;
   public Entity    redDonuts2;
   public Entity    blueBaker;
   public Entity    blueDonuts1;
   public Entity    blueDonuts2;
   public Entity    thief;
   public Entity    police;
	
   // The puzzle's rules. (These should correspond one to one with the puzzle rules below.)
   public PuzzleRule    ruleRedBakerVsBlueDonuts;
   public PuzzleRule    ruleBlueBakerVsRedDonuts;
   public PuzzleRule    ruleThiefVsAnything;

   /// <summary>
   /// Each array names the entities for one hint step, and the steps are added to the list in order
   /// 00 to 16. Changing an entry changes the hint shown, so the sequence must still satisfy
   /// CanShipIt at every step.
   /// </summary>
   public override HintSolution GetHintSolution()
   {
      List< Entity[] > lstSolution = new List< Entity[] >();

      Entity[] moveListEntry00 = new Entity[ 2 ]{ police, thief };
      Entity[] moveListEntry01 = new Entity[ 1 ]{ police };
      Entity[] moveListEntry02 = new Entity[ 2 ]{ police, redDonuts1 };
      Entity[] moveListEntry03 = new Entity[ 2 ]{ police, thief };
      Entity[] moveListEntry04 = new Entity[ 2 ]{ redBaker, redDonuts2 };
      Entity[] moveListEntry05 = new Entity[ 1 ]{ redBaker };
      Entity[] moveListEntry06 = new Entity[ 2 ]{ redBaker, blueBaker };
      Entity[] moveListEntry07 = new Entity[ 1 ]{ blueBaker };
      Entity[] moveListEntry08 = new Entity[ 2 ]{ police, thief };
      Entity[] moveListEntry09 = new Entity[ 1 ]{ redBaker };
      Entity[] moveListEntry10 = new Entity[ 2 ]{ redBaker, blueBaker };
      Entity[] moveListEntry11 = new Entity[ 1 ]{ blueBaker };
      Entity[] moveListEntry12 = new Entity[ 2 ]{ blueBaker, blueDonuts1 };
      Entity[] moveListEntry13 = new Entity[ 2 ]{ police, thief };
      Entity[] moveListEntry14 = new Entity[ 2 ]{ police, blueDonuts2 };
      Entity[] moveListEntry15 = new Entity[ 1 ]{ police };
      Entity[] moveListEntry16 = new Entity[ 2 ]{ police, thief };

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
      lstSolution.Add( moveListEntry15 );
      lstSolution.Add( moveListEntry16 );

      return new HintSolution( lstSolution );
   }

   /// <summary>
   /// Returns false as soon as one rule fails, so at most one violation is announced per call.
   /// Returns true only when the base rules and both puzzle rules hold.
   /// </summary>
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
      // Entities in the vehicle count as already on the far side of the crossing. For example, if
      // the vehicle sits at foreshore, zone_destination is farshore, so a blue baker aboard is
      // compared as being on farshore.
      Zone blueBakerZone = blueBaker.GetZone() != vehicle ? blueBaker.GetZone() : zone_destination;
      Zone redDonuts1Zone = redDonuts1.GetZone() != vehicle ? redDonuts1.GetZone() : zone_destination;
      Zone redDonuts2Zone = redDonuts2.GetZone() != vehicle ? redDonuts2.GetZone() : zone_destination;
      Zone blueDonuts1Zone = blueDonuts1.GetZone() != vehicle ? blueDonuts1.GetZone() : zone_destination;
      Zone blueDonuts2Zone = blueDonuts2.GetZone() != vehicle ? blueDonuts2.GetZone() : zone_destination;
      Zone thiefZone = thief.GetZone() != vehicle ? thief.GetZone() : zone_destination;
      Zone policeZone = police.GetZone() != vehicle ? police.GetZone() : zone_destination;

      // --------------------------------------------------------------------------------------------------------------------------------
      // Do check 'Red Baker NOT with Blue Donuts':
      if ( redBakerZone != blueBakerZone )
      {
         // ------------------------------------------------------------
         // Do check 'Red Baker NOT with Blue Donuts':
         if ( redBakerZone == blueDonuts1Zone && redBakerZone == blueDonuts2Zone )
         {
            // Both blue donuts sharing the red baker's zone is tested before either one alone, so
            // a single announcement names all three entities. The else-if chain stops at the first
            // match.
            AnnounceRuleViolation ( ruleRedBakerVsBlueDonuts, redBaker, blueDonuts1, blueDonuts2 );
            return false;
         }
         else if ( redBakerZone == blueDonuts1Zone )
         {
            AnnounceRuleViolation ( ruleRedBakerVsBlueDonuts, redBaker, blueDonuts1 );
            return false;
         }
         else if ( redBakerZone == blueDonuts2Zone )
         {
            AnnounceRuleViolation ( ruleRedBakerVsBlueDonuts, redBaker, blueDonuts2 );
            return false;
         }

         // ------------------------------------------------------------
         // Do check 'Blue Baker NOT with Red Donuts':
         if ( blueBakerZone == redDonuts1Zone && blueBakerZone == redDonuts2Zone )
         {
            // This block runs only if the red baker's check passed. When both bakers would break
            // the rule, only the red baker's violation is announced.
            AnnounceRuleViolation ( ruleBlueBakerVsRedDonuts, blueBaker, redDonuts1, redDonuts2 );
            return false;
         }
         else if ( blueBakerZone == redDonuts1Zone )
         {
            AnnounceRuleViolation ( ruleBlueBakerVsRedDonuts, blueBaker, redDonuts1 );
            return false;
         }
         else if ( blueBakerZone == redDonuts2Zone )
         {
            AnnounceRuleViolation ( ruleBlueBakerVsRedDonuts, blueBaker, redDonuts2 );
            return false;
         }
      }

      // --------------------------------------------------------------------------------------------------------------------------------
      // Do check 'Thief can't be alone with anything'
      if ( thiefZone != policeZone )
      {
         // Counts the bakers and donuts that share the thief's zone. The police is not counted,
         // because this block runs only when the police is elsewhere. If the thief is with
         // nothing, the count stays 0 and nothing is announced.
         int counter = 0;
         if ( thiefZone == redBakerZone )
            counter++;

         if ( thiefZone == blueBakerZone )
            counter++;

         if ( thiefZone == redDonuts1Zone )
            counter++;

         if ( thiefZone == redDonuts2Zone )
            counter++;

         if ( thiefZone == blueDonuts1Zone )
            counter++;

         if ( thiefZone == blueDonuts2Zone )
            counter++;

         if ( counter > 0 )
         {
            // One extra slot is allocated because the thief takes index 0. The counter is then
            // reused as the write index. The conditions below must match the counting pass one for
            // one and in the same order, or the array will not be filled exactly. For example, a
            // thief with redBaker and blueDonuts2 gives counter 2, an array of 3, and the contents
            // thief, redBaker, blueDonuts2.
            Entity[] aux = new Entity[ counter + 1 ];
            counter = 0;

            aux[ counter++ ] = thief;

            if ( thiefZone == redBakerZone )
               aux[ counter++ ] = redBaker;

            if ( thiefZone == blueBakerZone )
               aux[ counter++ ] = blueBaker;

            if ( thiefZone == redDonuts1Zone )
               aux[ counter++ ] = redDonuts1;

            if ( thiefZone == redDonuts2Zone )
               aux[ counter++ ] = redDonuts2;

            if ( thiefZone == blueDonuts1Zone )
               aux[ counter++ ] = blueDonuts1;

            if ( thiefZone == blueDonuts2Zone )
               aux[ counter++ ] = blueDonuts2;

            // The thief comes first, followed by every baker and donut in its zone.
            AnnounceRuleViolation ( ruleThiefVsAnything, aux );
            return false;
         }
      }

      // Reached only when no rule was broken.
      return true;
   }

}

/*
 * Sets up a crossing puzzle of three bakers, each owning two donut boxes, with a fixed hint and a
 * check that no baker is left with another baker's donuts. CanShipIt runs the base check and
 * projects all nine entities to their zones after the vehicle lands on the other shore. It then
 * calls CheckBakersAreOk for the red–blue, red–green and blue–green pairs, in that order.
 * CheckBakersAreOk announces its own violation, so CanShipIt only stops at the first pair that
 * fails. Each pair takes two rules: the first is used when the first baker sits with the second
 * baker's donuts, and the second for the reverse.
 */
using UnityEngine;

using System.Collections.Generic;

public class PuzzleThreeBakersDonuts : Puzzle
{
	public Entity redBaker;
	public Entity redDonuts1;
	public Entity redDonuts2;
	public Entity blueBaker;
	public Entity blueDonuts1;
	public Entity blueDonuts2;
	public Entity greenBaker;
	public Entity greenDonuts1;
	public Entity greenDonuts2;
	
	/// <summary>
	/// The six rules are matched to pairs in CanShipIt, so swapping the rule arguments there would
	/// announce the wrong rule for a breach.
	/// </summary>
	public PuzzleRule ruleRedBakerVsBlueDonuts;
	public PuzzleRule ruleRedBakerVsGreenDonuts;
	public PuzzleRule ruleBlueBakerVsRedDonuts;
	public PuzzleRule ruleBlueBakerVsGreenDonuts;
	public PuzzleRule ruleGreenBakerVsBlueDonuts;
	public PuzzleRule ruleGreenBakerVsRedDonuts;
	
	public override HintSolution GetHintSolution()
	{
		// The groups go into the list in the order of the Add calls below, and that order is what
		// HintSolution receives.
		List<Entity[]> solutions = new List<Entity[]>();
		
		// 1st movement								
		Entity[] entities_1_1 = new Entity[3] {redBaker, redDonuts1, redDonuts2};
		Entity[] entities_1_2 = new Entity[1] {redBaker};
		
		// 2nd & 3rd movements
		
		Entity[] entities_2_1 = new Entity[3] {redBaker, blueBaker, greenBaker};
		
		// 4th movement
		Entity[] entities_4_1 = new Entity[2] {blueBaker, greenBaker};

		// 5th movement
		Entity[] entities_5_1 = new Entity[3] {greenBaker, greenDonuts1, greenDonuts2};

		// 6th movement
		Entity[] entities_6_1 = new Entity[2] {greenBaker, redBaker};
		
		// 7th movement
		Entity[] entities_7_1 = new Entity[3] {greenBaker, redBaker, blueBaker};
		
		// 8th movement
		Entity[] entities_8_1 = new Entity[1] {blueBaker};
		
		// 9th movement
		Entity[] entities_9_1 = new Entity[3] {blueBaker, blueDonuts1, blueDonuts2};
		
		solutions.Add(entities_1_1);
		solutions.Add(entities_1_2);
		solutions.Add(entities_2_1);
		solutions.Add(entities_4_1);
		solutions.Add(entities_5_1);
		solutions.Add(entities_6_1);
		solutions.Add(entities_7_1);
		solutions.Add(entities_8_1);
		solutions.Add(entities_9_1);
		

		return new HintSolution(solutions);
	}
	
	protected override bool CanShipIt()
	{
		// Check responsibilities from parent's CanShipIt first
		if (!base.CanShipIt())
		{
			return false;
		}
		
		// Get zones
		Zone zone_destination = (vehicle.shore == farshore) ? foreshore : farshore;
		
		// Riders land on the shore opposite the vehicle's current one, and everyone else keeps the
		// zone they are in. This applies to bakers and donut boxes alike.
		Zone redBakerNewZone = (redBaker.GetZone() != vehicle) ? redBaker.GetZone() : zone_destination;
		Zone blueBakerNewZone = (blueBaker.GetZone() != vehicle) ? blueBaker.GetZone() : zone_destination;
		Zone greenBakerNewZone = (greenBaker.GetZone() != vehicle) ? greenBaker.GetZone() : zone_destination;
		
		Zone redDonuts1NewZone = (redDonuts1.GetZone() != vehicle) ? redDonuts1.GetZone() : zone_destination;
		Zone redDonuts2NewZone = (redDonuts2.GetZone() != vehicle) ? redDonuts2.GetZone() : zone_destination;
		Zone blueDonuts1NewZone = (blueDonuts1.GetZone() != vehicle) ? blueDonuts1.GetZone() : zone_destination;
		Zone blueDonuts2NewZone = (blueDonuts2.GetZone() != vehicle) ? blueDonuts2.GetZone() : zone_destination;
		Zone greenDonuts1NewZone = (greenDonuts1.GetZone() != vehicle) ? greenDonuts1.GetZone() : zone_destination;
		Zone greenDonuts2NewZone = (greenDonuts2.GetZone() != vehicle) ? greenDonuts2.GetZone() : zone_destination;
		
		// Red–blue pair: ruleRedBakerVsBlueDonuts fires if the red baker is with blue donuts, and
		// ruleBlueBakerVsRedDonuts fires for the reverse.
		if ( !CheckBakersAreOk(redBaker, redDonuts1, redDonuts2, blueBaker, blueDonuts1, blueDonuts2,
	             redBakerNewZone, redDonuts1NewZone, redDonuts2NewZone, 
		                   blueBakerNewZone, blueDonuts1NewZone, blueDonuts2NewZone, ruleRedBakerVsBlueDonuts, ruleBlueBakerVsRedDonuts))
		{
			return false;
		}

		// Red–green pair, checked only after red–blue passes; the red baker's rule comes first
		// here as well.
		if ( !CheckBakersAreOk(redBaker, redDonuts1, redDonuts2, greenBaker, greenDonuts1, greenDonuts2,
	             redBakerNewZone, redDonuts1NewZone, redDonuts2NewZone, 
		                   greenBakerNewZone, greenDonuts1NewZone, greenDonuts2NewZone, ruleRedBakerVsGreenDonuts, ruleGreenBakerVsRedDonuts))
		{
			return false;
		}
		
		// Blue–green pair, the last one checked; with it, every pair of bakers has been tested
		// both ways.
		if ( !CheckBakersAreOk(blueBaker, blueDonuts1, blueDonuts2, greenBaker, greenDonuts1, greenDonuts2,
	             blueBakerNewZone, blueDonuts1NewZone, blueDonuts2NewZone, 
		                   greenBakerNewZone, greenDonuts1NewZone, greenDonuts2NewZone, ruleBlueBakerVsGreenDonuts, ruleGreenBakerVsBlueDonuts))
		{
			return false;
		}
		
		// Puzzle state is OK.
		return true;
	}

	/// <summary>
	/// Checks one pair of bakers against each other's donuts. It announces at most one violation
	/// and returns false on it, or returns true when neither baker shares a zone with the other's
	/// boxes.
	/// </summary>
	private bool CheckBakersAreOk(Entity firstBaker, Entity firstDonuts1, Entity firstDonuts2, Entity secondBaker, Entity secondDonuts1, Entity secondDonuts2,
	                       Zone firstBakerNewZone, Zone firstDonuts1NewZone, Zone firstDonuts2NewZone, 
		              Zone secondBakerNewZone, Zone secondDonuts1NewZone, Zone secondDonuts2NewZone, PuzzleRule ruleFirstBakerVsOtherDonuts, PuzzleRule ruleSecondBakerVsOtherDonuts)
	{
		// Nothing is checked while the two bakers share a zone. Zones are compared directly, so
		// this applies to any zone and not only to the two shores.
		if (firstBakerNewZone != secondBakerNewZone)
		{
			// First baker wants second baker donuts
			if( (firstBakerNewZone == secondDonuts1NewZone) && (firstBakerNewZone == secondDonuts2NewZone))
			{
				// Rule is violated!
				Blinkable[] entitiesInvolved = new Blinkable[3];
				
				// This case covers both of the second baker's boxes being with the first baker,
				// and all three entities are passed on. It is tested before the single-box cases
				// so that the full group is reported.
				entitiesInvolved[0] = firstBaker;
				entitiesInvolved[1] = secondDonuts1;
				entitiesInvolved[2] = secondDonuts2;
				
				AnnounceRuleViolation(ruleFirstBakerVsOtherDonuts, entitiesInvolved);
				return false;				
			}
			else if (firstBakerNewZone == secondDonuts1NewZone)
			{
				// Rule is violated!
				Blinkable[] entitiesInvolved = new Blinkable[2];
				
				// Only the first box is with the first baker; the earlier branch already ruled out
				// both boxes being there.
				entitiesInvolved[0] = firstBaker;
				entitiesInvolved[1] = secondDonuts1;
				
				AnnounceRuleViolation(ruleFirstBakerVsOtherDonuts, entitiesInvolved);
				return false;				
			}
			else if (firstBakerNewZone == secondDonuts2NewZone)
			{
				// Rule is violated!
				Blinkable[] entitiesInvolved = new Blinkable[2];
				
				// Only the second box is with the first baker. For example, red on foreshore with
				// blueDonuts2, and blue with blueDonuts1 on farshore, ends here and announces red
				// and blueDonuts2.
				entitiesInvolved[0] = firstBaker;
				entitiesInvolved[1] = secondDonuts2;
				
				AnnounceRuleViolation(ruleFirstBakerVsOtherDonuts, entitiesInvolved);
				return false;				
			}
			
			// Second baker wants also donuts.
			if( (secondBakerNewZone == firstDonuts1NewZone) && (secondBakerNewZone == firstDonuts2NewZone))
			{
				// Rule is violated!
				Blinkable[] entitiesInvolved = new Blinkable[3];
				
				// The reverse direction is tested only after the first baker passes all three
				// cases. It uses the same both-then-one order and the second rule.
				entitiesInvolved[0] = secondBaker;
				entitiesInvolved[1] = firstDonuts1;
				entitiesInvolved[2] = firstDonuts2;
				
				AnnounceRuleViolation(ruleSecondBakerVsOtherDonuts, entitiesInvolved);
				return false;				
			}
			else if (secondBakerNewZone == firstDonuts1NewZone)
			{
				// Rule is violated!
				Blinkable[] entitiesInvolved = new Blinkable[2];
				
				entitiesInvolved[0] = secondBaker;
				entitiesInvolved[1] = firstDonuts1;
				
				AnnounceRuleViolation(ruleSecondBakerVsOtherDonuts, entitiesInvolved);
				return false;				
			}
			else if (secondBakerNewZone == firstDonuts2NewZone)
			{
				// Rule is violated!
				Blinkable[] entitiesInvolved = new Blinkable[2];
				
				entitiesInvolved[0] = secondBaker;
				entitiesInvolved[1] = firstDonuts2;
				
				AnnounceRuleViolation(ruleSecondBakerVsOtherDonuts, entitiesInvolved);
				return false;				
			}			
		}

		// This is reached when the bakers share a zone, or when neither baker shares a zone with
		// the other's boxes.
		return true;
	}
}

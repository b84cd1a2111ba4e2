/*
 * Sets up a crossing puzzle of four husband–wife pairs, with a fixed hint and a jealousy check on
 * each crossing. GetHintSolution returns entity groups in a set order. CanShipIt runs the base
 * check and projects every entity to its zone after the vehicle lands on the other shore. It then
 * asks GetInvolvedEntitiesIfJealous about each wife in turn, wife1 to wife4, passing her own
 * husband and the three other husbands. The first wife found in breach has her group announced
 * under ruleJealousHusband and the crossing is refused. If all four calls return null, the
 * crossing is allowed.
 */
using UnityEngine;

using System.Collections.Generic;

public class PuzzleJealousHusbands : Puzzle
{
	public Entity husband1;
	public Entity husband2;
	public Entity husband3;
	public Entity husband4;
	public Entity wife1;
	public Entity wife2;
	public Entity wife3;
	public Entity wife4;
	
	/// <summary>
	/// Announced together with whatever array GetInvolvedEntitiesIfJealous returns for the first
	/// wife in breach.
	/// </summary>
	public PuzzleRule ruleJealousHusband;
	
	public override HintSolution GetHintSolution()
	{
		// Each array is one group, and the groups go into the list in the order of the Add calls
		// below; that order is what HintSolution receives.
		List<Entity[]> solutions = new List<Entity[]>();
		
		// 1st movement								
		Entity[] entities_1_1 = new Entity[3] {wife4, wife3, wife2};
		Entity[] entities_1_2 = new Entity[1] {wife4};
		Entity[] entities_1_3 = new Entity[2] {wife4, wife1};
		Entity[] entities_1_4 = new Entity[1] {wife4};
		
		// 2nd movement								
		Entity[] entities_2_1 = new Entity[3] {husband3, husband2, husband1};
		
		// 3rd movement
		Entity[] entities_3_1 = new Entity[2] {wife3, husband3};
		
		// 4th movement
		Entity[] entities_4_1 = new Entity[3] {wife3, husband3, husband4};
		
		// 5th movement
		Entity[] entities_5_1 = new Entity[1] {wife3};
		
		// 6th movement
		Entity[] entities_6_1 = new Entity[2] {wife3, wife4};
		
		solutions.Add(entities_1_1);
		solutions.Add(entities_1_2);
		solutions.Add(entities_1_3);
		solutions.Add(entities_1_4);
		solutions.Add(entities_2_1);
		solutions.Add(entities_3_1);
		solutions.Add(entities_4_1);
		solutions.Add(entities_5_1);
		solutions.Add(entities_6_1);
		
		return new HintSolution(solutions);
	}
	
	// Override CanShipIt from Puzzle
	protected override bool CanShipIt()
	{
		// Check responsibilities from parent's CanShipIt first
		if (!base.CanShipIt())
		{
			return false;
		}
		
		// Get zones
		Zone zone_destination = ( vehicle.shore == farshore ) ? foreshore : farshore;
		Zone husband1NewZone = (husband1.GetZone() != vehicle) ? husband1.GetZone() : zone_destination;
		Zone husband2NewZone = (husband2.GetZone() != vehicle) ? husband2.GetZone() : zone_destination;
		Zone husband3NewZone = (husband3.GetZone() != vehicle) ? husband3.GetZone() : zone_destination;
		Zone husband4NewZone = (husband4.GetZone() != vehicle) ? husband4.GetZone() : zone_destination;
		Zone wife1NewZone = (wife1.GetZone() != vehicle) ? wife1.GetZone() : zone_destination;
		Zone wife2NewZone = (wife2.GetZone() != vehicle) ? wife2.GetZone() : zone_destination;
		Zone wife3NewZone = (wife3.GetZone() != vehicle) ? wife3.GetZone() : zone_destination;
		Zone wife4NewZone = (wife4.GetZone() != vehicle) ? wife4.GetZone() : zone_destination;
		
		// Jealousy check
		
		Blinkable[] entitiesWhoCannotStayTogether = GetInvolvedEntitiesIfJealous(wife1, wife1NewZone, husband1, husband1NewZone, 
				husband2, husband2NewZone, husband3, husband3NewZone, husband4, husband4NewZone );
		
		// A non-null result means wife1 ends up in a zone without husband1 but with at least one
		// other husband.
		if (entitiesWhoCannotStayTogether != null)
		{
			AnnounceRuleViolation(ruleJealousHusband, entitiesWhoCannotStayTogether);
			return false;
		}
		
		// Each later call reuses the variable. The other-men arguments are the three husbands
		// besides her own, in ascending number, so every wife is tested against every husband who
		// is not hers.
		entitiesWhoCannotStayTogether = GetInvolvedEntitiesIfJealous(wife2, wife2NewZone, husband2, husband2NewZone, 
				husband1, husband1NewZone, husband3, husband3NewZone, husband4, husband4NewZone );
		
		if (entitiesWhoCannotStayTogether != null)
		{
			AnnounceRuleViolation(ruleJealousHusband, entitiesWhoCannotStayTogether);
			return false;
		}
		
		entitiesWhoCannotStayTogether = GetInvolvedEntitiesIfJealous(wife3, wife3NewZone, husband3, husband3NewZone, 
				husband1, husband1NewZone, husband2, husband2NewZone, husband4, husband4NewZone );
		
		if (entitiesWhoCannotStayTogether != null)
		{
			AnnounceRuleViolation(ruleJealousHusband, entitiesWhoCannotStayTogether);
			return false;
		}
		
		entitiesWhoCannotStayTogether = GetInvolvedEntitiesIfJealous(wife4, wife4NewZone, husband4, husband4NewZone, 
				husband1, husband1NewZone, husband2, husband2NewZone, husband3, husband3NewZone );
		
		if (entitiesWhoCannotStayTogether != null)
		{
			AnnounceRuleViolation(ruleJealousHusband, entitiesWhoCannotStayTogether);
			// Wife4 is the last check, so reaching the return below means no wife is left apart
			// from her husband in another man's company.
			return false;
		}
		
		// Puzzle state is OK.
		return true;
	}
	
	// Retrieves a list of Blinkable whose involved in a JealousHusband rule violation.
	// If there is no violation, null is returned. 
	Blinkable[] GetInvolvedEntitiesIfJealous(Entity theWife, Zone theWifeNewZone, Entity theHusband, Zone theHusbandNewZone, 
		Entity otherMan1, Zone otherMan1NewZone, Entity otherMan2, Zone otherMan2NewZone, Entity otherMan3, Zone otherMan3NewZone)
	{
		// No breach is possible while the wife shares a zone with her husband, however many other
		// men are there. Zones are compared directly, so this holds for any zone, not just the two
		// shores.
		if (theWifeNewZone != theHusbandNewZone)
		{
			int count_otherMan = 0;
			
			// If his wife come to the same shore as other men
			if (theWifeNewZone == otherMan1NewZone)
				count_otherMan++;
			if (theWifeNewZone == otherMan2NewZone)
				count_otherMan++;
			if (theWifeNewZone == otherMan3NewZone)
				count_otherMan++;				
			
			// For example, the wife on farshore, her husband on foreshore and two other husbands
			// on farshore gives a count of 2 and an array of 4.
			if (count_otherMan > 0)
			{
				Blinkable[] entitiesInvolved = new Blinkable[count_otherMan+2];
				
				// Add husband and wife in the involved list
				count_otherMan = 0;
				// The counter is reset and reused as a write index. The wife goes in slot 0 and
				// her husband in slot 1, then the matching other men follow in argument order,
				// which fills exactly count+2 slots.
				entitiesInvolved[count_otherMan++] = theWife;
				entitiesInvolved[count_otherMan++] = theHusband;
				
				// Add other man who are involved in this violation.  
				if (theWifeNewZone == otherMan1NewZone)
					entitiesInvolved[count_otherMan++] = otherMan1;
				if (theWifeNewZone == otherMan2NewZone)
					entitiesInvolved[count_otherMan++] = otherMan2;
				if (theWifeNewZone == otherMan3NewZone)
					entitiesInvolved[count_otherMan++] = otherMan3;
				
				return entitiesInvolved;
			}
		}
		
		// This is reached when she is with her husband, or when no other man shares her zone.
		return null;
	}
	
}

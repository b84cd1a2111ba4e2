/*
 * Validates a proposed crossing in a river puzzle with three married couples, and supplies a
 * scripted hint. CanShipIt first defers to the base check. It then works out where each person
 * would stand after the trip, treating anyone aboard the vehicle as already on the opposite shore.
 * It runs the same jealousy test once per wife. GetInvolvedEntitiesIfJealous returns the people to
 * highlight, or null. The first non-null result is announced under ruleJealousHusband and blocks
 * the move.
 */
using System.Collections.Generic;

public class PuzzleThreeJealousHusbands : Puzzle
{
    public Entity husband1;
    public Entity husband2;
    public Entity husband3;
    public Entity wife1;
    public Entity wife2;
    public Entity wife3;

    public PuzzleRule ruleJealousHusband;

	/// <summary>
	/// Eleven boat loads in crossing order; each array lists who rides on one trip.
	/// </summary>
	public override HintSolution GetHintSolution()
	{
		List<Entity[]> sol = new List<Entity[]>();
		sol.Add(new Entity[]{wife3, wife2});
		sol.Add(new Entity[]{wife3});
		sol.Add(new Entity[]{wife3, wife1});
		sol.Add(new Entity[]{wife3});
		sol.Add(new Entity[]{husband2, husband1});
		sol.Add(new Entity[]{husband2, wife2});
		sol.Add(new Entity[]{husband2, husband3});
		sol.Add(new Entity[]{wife1});
		sol.Add(new Entity[]{wife1, wife3});
		sol.Add(new Entity[]{wife1});
		sol.Add(new Entity[]{wife1, wife2});
		return new HintSolution(sol);
	}

    protected override bool CanShipIt()
    {


        if (!base.CanShipIt())
        {
            return false;
        }
        // The vehicle is docked at one shore, so its passengers are judged at the other: docked at
        // farshore means the trip ends at foreshore.
        Zone zone_destination = (vehicle.shore == farshore) ? foreshore : farshore;
        // Checking cross of restricted zone
        Zone husband1Zone = (husband1.GetZone() != vehicle) ? husband1.GetZone() : zone_destination;
        Zone husband2Zone = (husband2.GetZone() != vehicle) ? husband2.GetZone() : zone_destination;
        Zone husband3Zone = (husband3.GetZone() != vehicle) ? husband3.GetZone() : zone_destination;
        Zone wife1Zone = (wife1.GetZone() != vehicle) ? wife1.GetZone() : zone_destination;
        Zone wife2Zone = (wife2.GetZone() != vehicle) ? wife2.GetZone() : zone_destination;
        Zone wife3Zone = (wife3.GetZone() != vehicle) ? wife3.GetZone() : zone_destination;


		// Each wife is tested against her own husband and the two other husbands. The order of the
		// other two only changes the order of the highlighted array.
		Blinkable[] involved = GetInvolvedEntitiesIfJealous(
			wife1,	wife1Zone,
			husband1,	husband1Zone,
			husband2,	husband2Zone,
			husband3,	husband3Zone);
		if (involved != null)
		{
			this.AnnounceRuleViolation(ruleJealousHusband, involved);
			return false;
		}

		involved = GetInvolvedEntitiesIfJealous(
			wife2,	wife2Zone,
			husband2,	husband2Zone,
			husband1,	husband1Zone,
			husband3,	husband3Zone);
		if (involved != null)
		{
			this.AnnounceRuleViolation(ruleJealousHusband, involved);
			return false;
		}

		involved = GetInvolvedEntitiesIfJealous(
			wife3,	wife3Zone,
			husband3,	husband3Zone,
			husband1,	husband1Zone,
			husband2,	husband2Zone);
		if (involved != null)
		{
			this.AnnounceRuleViolation(ruleJealousHusband, involved);
			return false;
		}

		return true;
    }
	
	/// <summary>
	/// Returns null when the wife ends up with her husband, or with neither other man. Otherwise it
	/// returns an array of wife, husband, then each other man in her zone. Example: wife1 on
	/// farshore, husband1 on foreshore, husband2 and husband3 on farshore gives jealous 2 and a
	/// four-entry array.
	/// </summary>
	private Blinkable[] GetInvolvedEntitiesIfJealous(
		Entity theWife,		Zone theWifeNewZone,		// e.g. wife1, wife1Zone,
		Entity theHusband,	Zone theHusbandNewZone,		// e.g. husband1, husband1Zone,
		Entity otherMan1,	Zone otherMan1NewZone,		// e.g. husband2, husband2Zone,
		Entity otherMan2,	Zone otherMan2NewZone)		// e.g. husband3, husband3Zone
	{
		if (theWifeNewZone != theHusbandNewZone)
		{
			int jealous = 0;
			if (theWifeNewZone == otherMan1NewZone)	++jealous;
			if (theWifeNewZone == otherMan2NewZone)	++jealous;
			if (jealous > 0)
			{
				Blinkable[] involvedEntities = new Blinkable[jealous + 2];
				// The counter is reused as the write index, and the same zone tests run again, so
				// exactly jealous + 2 slots are filled.
				jealous = 0;
				involvedEntities[jealous++] = theWife;
				involvedEntities[jealous++] = theHusband;
				if (theWifeNewZone == otherMan1NewZone)	involvedEntities[jealous++] = otherMan1;
				if (theWifeNewZone == otherMan2NewZone)	involvedEntities[jealous++] = otherMan2;
				
				return involvedEntities;
			}
		}
		return null;
	}
}

/*
 * Validates crossings for two families of father, mother and child, and supplies a nine-trip hint.
 * CanShipIt runs the base check and resolves each member to the shore they would occupy after the
 * trip. It then checks each child in turn, first family before second. The first failing child is
 * highlighted alone under ruleChildAlwaysWithParent.
 */
using System.Collections.Generic;

public class PuzzleTwoFamilies : Puzzle
{
    public Entity firstFather;
    public Entity firstMother;
    public Entity firstChild;

    public Entity secondFather;
    public Entity secondMother;
    public Entity secondChild;

    public PuzzleRule ruleChildAlwaysWithParent;

	/// <summary>
	/// Nine trips in order; each array lists the passengers of one crossing.
	/// </summary>
	public override HintSolution GetHintSolution()
	{
		List<Entity[]> sol = new List<Entity[]>();
		sol.Add(new Entity[]{firstFather, secondFather});
		sol.Add(new Entity[]{firstFather});
		sol.Add(new Entity[]{firstFather, firstChild});
		sol.Add(new Entity[]{secondFather});
		sol.Add(new Entity[]{secondFather, firstMother});
		sol.Add(new Entity[]{secondFather});
		sol.Add(new Entity[]{secondFather, secondChild});
		sol.Add(new Entity[]{firstFather});
		sol.Add(new Entity[]{firstFather, secondMother});
		return new HintSolution(sol);
	}

	protected override bool CanShipIt()
    {
        if (!base.CanShipIt())
        {
            return false;
        }
        // Checking cross of restricted zone
        Zone zone_destination = (vehicle.shore == farshore) ? foreshore : farshore;
        Zone ffZone = (firstFather.GetZone() != vehicle) ? firstFather.GetZone() : zone_destination;
        Zone fmZone = (firstMother.GetZone() != vehicle) ? firstMother.GetZone() : zone_destination;
        Zone fcZone = (firstChild.GetZone() != vehicle) ? firstChild.GetZone() : zone_destination;

        Zone sfZone = (secondFather.GetZone() != vehicle) ? secondFather.GetZone() : zone_destination;
        Zone smZone = (secondMother.GetZone() != vehicle) ? secondMother.GetZone() : zone_destination;
        Zone scZone = (secondChild.GetZone() != vehicle) ? secondChild.GetZone() : zone_destination;

        // Check the potential effect of the move
        // If the first child is not on the ship, the child must be in either the father's zone or the mother's zone
        if (firstChild.GetZone() != vehicle)
        {
            // This uses post-crossing zones, so a parent riding away counts as leaving the child.
            // Example: firstChild on foreshore, firstFather aboard heading to farshore,
            // firstMother on farshore. fcZone is foreshore, neither parent matches, and the move
            // is refused.
            if (fcZone != ffZone && fcZone != fmZone)
            {
			    Blinkable[] sa = new Blinkable[]{firstChild};
				
                AnnounceRuleViolation(ruleChildAlwaysWithParent, sa);

                return false;
            }
        }
        else if (firstFather.GetZone() != vehicle && firstMother.GetZone() != vehicle)
        {
			// Only the child is highlighted, not the absent parents.
			Blinkable[] sa = new Blinkable[]{firstChild};
			
            AnnounceRuleViolation(ruleChildAlwaysWithParent, sa);

            return false;
        }

        // If the second child is not on the ship, the child must be in either the father's zone or the mother's zone
        if (secondChild.GetZone() != vehicle)
        {
			if (scZone != sfZone && scZone != smZone)
            {
				Blinkable[] sa = new Blinkable[]{secondChild};
				
                AnnounceRuleViolation(ruleChildAlwaysWithParent, sa);

                return false;
            }
        }
        else if (secondFather.GetZone() != vehicle && secondMother.GetZone() != vehicle)
        {
			Blinkable[] sa = new Blinkable[]{secondChild};
			
            AnnounceRuleViolation(ruleChildAlwaysWithParent, sa);

            return false;
        }

        return true;
    }
}

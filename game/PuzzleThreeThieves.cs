using System.Collections.Generic;

/// <summary>
/// Thieves crossing: on either shore, the men present must together be worth at least the bags
/// there, unless no man is there at all.
/// </summary>
public class PuzzleThreeThieves : Puzzle
{
    public Entity manBig;
    public Entity manMed;
    public Entity manSmall;
    public Entity bagBig;
    public Entity bagMedium;
    public Entity bagSmall;

    public PuzzleRule ruleThievesWillStealMoney;

    /// <summary>
    /// Man and bag of the same size share a value, so big 3, medium 2, small 1; each side totals 6.
    /// </summary>
    private const int BIG_BAG_VALUE = 3;
    private const int MIDDLE_BAG_VALUE = 2;
    private const int SMALL_BAG_VALUE = 1;


    public override HintSolution GetHintSolution()
	{
		List<Entity[]> sol = new List<Entity[]>();
		sol.Add(new Entity[]{manSmall, bagSmall});
		sol.Add(new Entity[]{manSmall});
		sol.Add(new Entity[]{manBig, bagMedium});
		sol.Add(new Entity[]{manBig});
		sol.Add(new Entity[]{manSmall, manMed});
		sol.Add(new Entity[]{manMed, bagMedium});
		sol.Add(new Entity[]{manBig, bagBig});
		sol.Add(new Entity[]{manSmall, bagSmall});
		sol.Add(new Entity[]{manSmall, manMed});
		sol.Add(new Entity[]{manBig});
		sol.Add(new Entity[]{manBig, bagMedium});
		sol.Add(new Entity[]{manSmall});
		sol.Add(new Entity[]{manSmall, bagSmall});
		return new HintSolution(sol);
	}

    protected override bool CanShipIt()
    {
        if (!base.CanShipIt())
        {
            return false;
        }
        // Check the potential effect of the move on the rule.
        // This is only possible because the individual men are never apart (even though they are part of the task).
        Zone zone_destination = (vehicle.shore == farshore) ? foreshore : farshore;
        // Checking cross of restricted zone
        Zone otherMan1 = (manBig.GetZone() != vehicle) ? manBig.GetZone() : zone_destination;
        Zone otherMan2 = (manMed.GetZone() != vehicle) ? manMed.GetZone() : zone_destination;
        Zone politeMan = (manSmall.GetZone() != vehicle) ? manSmall.GetZone() : zone_destination;
        Zone bagbig = (bagBig.GetZone() != vehicle) ? bagBig.GetZone() : zone_destination;
        Zone bagmiddle = (bagMedium.GetZone() != vehicle) ? bagMedium.GetZone() : zone_destination;
        Zone bagsmall = (bagSmall.GetZone() != vehicle) ? bagSmall.GetZone() : zone_destination;

        // Value of men and of bags on foreshore and farshore
        int valueForeshore = 0;
        int valueFarshore = 0;
        int valueForeshoreSecondary = 0;
        int valueFarshoreSecondary = 0;

        int nbOBjectsForeshore = 0;
        int nbOBjectsFarshore = 0;
        int nbOBjectsForeshoreSecondary = 0;
        int nbOBjectsFarshoreSecondary = 0;
        // Anything not on the foreshore is counted as farshore, so each entity lands on exactly
        // one side.
        if (otherMan1 == foreshore)
        {
            valueForeshore += BIG_BAG_VALUE;
            nbOBjectsForeshore++;
        }
        else
        {
            valueFarshore += BIG_BAG_VALUE;
            nbOBjectsFarshore++;
        }

        if (otherMan2 == foreshore)
        {
            valueForeshore += MIDDLE_BAG_VALUE;
            nbOBjectsForeshore++;
        }
        else
        {
            valueFarshore += MIDDLE_BAG_VALUE;
            nbOBjectsFarshore++;
        }

        if (politeMan == foreshore)
        {
            valueForeshore += SMALL_BAG_VALUE;
            nbOBjectsForeshore++;
        }
        else
        {
            valueFarshore += SMALL_BAG_VALUE;
            nbOBjectsFarshore++;
        }

        if (bagbig == foreshore)
        {
            valueForeshoreSecondary += BIG_BAG_VALUE;
            nbOBjectsForeshoreSecondary++;
        }
        else
        {
            valueFarshoreSecondary += BIG_BAG_VALUE;
            nbOBjectsFarshoreSecondary++;
        }

        if (bagmiddle == foreshore)
        {
            valueForeshoreSecondary += MIDDLE_BAG_VALUE;
            nbOBjectsForeshoreSecondary++;
        }
        else
        {
            valueFarshoreSecondary += MIDDLE_BAG_VALUE;
            nbOBjectsFarshoreSecondary++;
        }

        if (bagsmall == foreshore)
        {
            valueForeshoreSecondary += SMALL_BAG_VALUE;
            nbOBjectsForeshoreSecondary++;
        }
        else
        {
            valueFarshoreSecondary += SMALL_BAG_VALUE;
            nbOBjectsFarshoreSecondary++;
        }

        // If the men on the foreshore are worth less than the bags there and there are men on the foreshore.
        if (valueForeshore < valueForeshoreSecondary && valueForeshore > 0)
        {
            // Sized to every man and bag on that shore, and the checks below add exactly that many
            // entries, so the whole shore blinks.
            Blinkable[] sa = new Blinkable[nbOBjectsForeshore + nbOBjectsForeshoreSecondary];
            int i = 0;
            if (otherMan1 == foreshore)
            {
                sa[i++] = manBig;
            }
            if (otherMan2 == foreshore)
            {
                sa[i++] = manMed;
            }
            if (politeMan == foreshore)
            {
                sa[i++] = manSmall;
            }
            if (bagbig == foreshore)
            {
                sa[i++] = bagBig;
            }
            if (bagmiddle == foreshore)
            {
                sa[i++] = bagMedium;
            }
            if (bagsmall == foreshore)
            {
                sa[i++] = bagSmall;
            }
            AnnounceRuleViolation(ruleThievesWillStealMoney, sa);
            return false;
        }
        // If the men on the far shore are worth less than the bags there and there are men on the far shore.
        else if (valueFarshore < valueFarshoreSecondary && valueFarshore > 0)
        {
            Blinkable[] sa = new Blinkable[nbOBjectsFarshore + nbOBjectsFarshoreSecondary];
            int i = 0;
            if (otherMan1 == farshore)
            {
                sa[i++] = manBig;
            }
            if (otherMan2 == farshore)
            {
                sa[i++] = manMed;
            }
            if (politeMan == farshore)
            {
                sa[i++] = manSmall;
            }
            if (bagbig == farshore)
            {
                sa[i++] = bagBig;
            }
            if (bagmiddle == farshore)
            {
                sa[i++] = bagMedium;
            }
            if (bagsmall == farshore)
            {
                sa[i++] = bagSmall;
            }
            AnnounceRuleViolation(ruleThievesWillStealMoney, sa);

            return false;
        }

        return true;
    }
}

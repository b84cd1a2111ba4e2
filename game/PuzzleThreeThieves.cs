/*
 * Validates crossings in a puzzle with three men and three bags that share a 3/2/1 value scale,
 * and supplies a thirteen-trip hint. CanShipIt runs the base check and places each entity on its
 * post-crossing shore. Vehicle riders land opposite where the vehicle is docked. It then sums the
 * men's values and the bags' values per shore. A shore fails when men are present and their total
 * is below the bags' total there. The foreshore is tested first, and the men and bags on the
 * failing shore are highlighted under ruleThievesWillStealMoney.
 */
using System.Collections.Generic;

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
    /// Each man is scored with the constant for the bag of matching size, so manBig counts 3,
    /// manMed 2 and manSmall 1.
    /// </summary>
    private const int BIG_BAG_VALUE = 3;
    private const int MIDDLE_BAG_VALUE = 2;
    private const int SMALL_BAG_VALUE = 1;


    /// <summary>
    /// Thirteen trips in order; each array names who rides on one crossing.
    /// </summary>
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
        Zone manBigZone = (manBig.GetZone() != vehicle) ? manBig.GetZone() : zone_destination;
        Zone manMedZone = (manMed.GetZone() != vehicle) ? manMed.GetZone() : zone_destination;
        Zone manSmallZone = (manSmall.GetZone() != vehicle) ? manSmall.GetZone() : zone_destination;
        Zone bagBigZone = (bagBig.GetZone() != vehicle) ? bagBig.GetZone() : zone_destination;
        Zone bagMediumZone = (bagMedium.GetZone() != vehicle) ? bagMedium.GetZone() : zone_destination;
        Zone bagSmallZone = (bagSmall.GetZone() != vehicle) ? bagSmall.GetZone() : zone_destination;

        // Value of men and of bags on foreshore and farshore
        int menValueForeshore = 0;
        int menValueFarshore = 0;
        int bagsValueForeshore = 0;
        int bagsValueFarshore = 0;

        int numMenForeshore = 0;
        int numMenFarshore = 0;
        int numBagsForeshore = 0;
        int numBagsFarshore = 0;
        if (manBigZone == foreshore)
        {
            menValueForeshore += BIG_BAG_VALUE;
            numMenForeshore++;
        }
        else
        {
            menValueFarshore += BIG_BAG_VALUE;
            numMenFarshore++;
        }

        if (manMedZone == foreshore)
        {
            menValueForeshore += MIDDLE_BAG_VALUE;
            numMenForeshore++;
        }
        else
        {
            menValueFarshore += MIDDLE_BAG_VALUE;
            numMenFarshore++;
        }

        if (manSmallZone == foreshore)
        {
            menValueForeshore += SMALL_BAG_VALUE;
            numMenForeshore++;
        }
        else
        {
            menValueFarshore += SMALL_BAG_VALUE;
            numMenFarshore++;
        }

        if (bagBigZone == foreshore)
        {
            bagsValueForeshore += BIG_BAG_VALUE;
            numBagsForeshore++;
        }
        else
        {
            bagsValueFarshore += BIG_BAG_VALUE;
            numBagsFarshore++;
        }

        if (bagMediumZone == foreshore)
        {
            bagsValueForeshore += MIDDLE_BAG_VALUE;
            numBagsForeshore++;
        }
        else
        {
            bagsValueFarshore += MIDDLE_BAG_VALUE;
            numBagsFarshore++;
        }

        if (bagSmallZone == foreshore)
        {
            bagsValueForeshore += SMALL_BAG_VALUE;
            numBagsForeshore++;
        }
        else
        {
            bagsValueFarshore += SMALL_BAG_VALUE;
            numBagsFarshore++;
        }

        // If the men on the foreshore are worth less than the bags there and there are men on the foreshore.
        if (menValueForeshore < bagsValueForeshore && menValueForeshore > 0)
        {
            // The size comes from the counts above, and the fills repeat the same foreshore tests,
            // so every slot is written: men first, then bags, largest to smallest.
            Blinkable[] sa = new Blinkable[numMenForeshore + numBagsForeshore];
            int i = 0;
            if (manBigZone == foreshore)
            {
                sa[i++] = manBig;
            }
            if (manMedZone == foreshore)
            {
                sa[i++] = manMed;
            }
            if (manSmallZone == foreshore)
            {
                sa[i++] = manSmall;
            }
            if (bagBigZone == foreshore)
            {
                sa[i++] = bagBig;
            }
            if (bagMediumZone == foreshore)
            {
                sa[i++] = bagMedium;
            }
            if (bagSmallZone == foreshore)
            {
                sa[i++] = bagSmall;
            }
            AnnounceRuleViolation(ruleThievesWillStealMoney, sa);
            return false;
        }
        // If the men on the far shore are worth less than the bags there and there are men on the far shore.
        else if (menValueFarshore < bagsValueFarshore && menValueFarshore > 0)
        {
            // Filled in the same order as the foreshore array, using farshore tests to match
            // numMenFarshore plus numBagsFarshore.
            Blinkable[] sa = new Blinkable[numMenFarshore + numBagsFarshore];
            int i = 0;
            if (manBigZone == farshore)
            {
                sa[i++] = manBig;
            }
            if (manMedZone == farshore)
            {
                sa[i++] = manMed;
            }
            if (manSmallZone == farshore)
            {
                sa[i++] = manSmall;
            }
            if (bagBigZone == farshore)
            {
                sa[i++] = bagBig;
            }
            if (bagMediumZone == farshore)
            {
                sa[i++] = bagMedium;
            }
            if (bagSmallZone == farshore)
            {
                sa[i++] = bagSmall;
            }
            AnnounceRuleViolation(ruleThievesWillStealMoney, sa);

            return false;
        }

        return true;
    }
}

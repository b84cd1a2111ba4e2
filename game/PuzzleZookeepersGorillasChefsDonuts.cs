/*
 * Validates crossings in a puzzle with two bakers, two zookeepers, three gorillas and one donut
 * item per baker colour, and supplies a seven-trip hint. CanShipIt runs the base check, gives each
 * entity its post-crossing shore, and tallies humans, gorillas, bakers and donuts per shore. It
 * then tests rules in a fixed order. Gorillas outnumbering humans comes first, then a red baker
 * with blue donuts and no blue baker, then the blue-baker mirror, each checked foreshore before
 * farshore. The first failing check highlights the entities involved and announces its rule, and
 * later checks are skipped.
 */
using System.Collections.Generic;

public class PuzzleZookeepersGorillasChefsDonuts : Puzzle
{
	public Entity redBaker ;
	public Entity blueBaker;
	public Entity zookeeper1;
	public Entity zookeeper2;
	public Entity gorilla1;
	public Entity gorilla2;
	public Entity gorilla3;
	public Entity redDonuts1;
	public Entity blueDonuts1;

	/// <summary>
	/// Separate rules let each violation be announced by itself: one per baker-and-donut pairing,
	/// one for gorillas and humans.
	/// </summary>
	public PuzzleRule ruleRedBakerVsOtherDonuts;
	public PuzzleRule ruleBlueBakerVsOtherDonuts;
	public PuzzleRule ruleGorillaVsHuman;

	/// <summary>
	/// Seven trips in order; the first carries both donut items with zookeeper1, and some loads
	/// hold three entities.
	/// </summary>
	public override HintSolution GetHintSolution()
	{
		List<Entity[]> sol = new List<Entity[]>();
		sol.Add(new Entity[]{zookeeper1, redDonuts1, blueDonuts1});
		sol.Add(new Entity[]{zookeeper1});
		sol.Add(new Entity[]{zookeeper1, zookeeper2, gorilla1});
		sol.Add(new Entity[]{zookeeper1});
		sol.Add(new Entity[]{redBaker, blueBaker, gorilla2});
		sol.Add(new Entity[]{zookeeper2});
		sol.Add(new Entity[]{zookeeper1, zookeeper2, gorilla3});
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
        Zone redBakerZone = (this.redBaker.GetZone() != vehicle) ? this.redBaker.GetZone() : zone_destination;
        Zone blueBakerZone = (this.blueBaker.GetZone() != vehicle) ? this.blueBaker.GetZone() : zone_destination;
		Zone redDonuts1Zone = (this.redDonuts1.GetZone() != vehicle)? this.redDonuts1.GetZone(): zone_destination;
		Zone blueDonuts1Zone = (this.blueDonuts1.GetZone() != vehicle)? this.blueDonuts1.GetZone(): zone_destination;
		Zone zookeeper1Zone = (this.zookeeper1.GetZone() != vehicle)? this.zookeeper1.GetZone(): zone_destination;
		Zone zookeeper2Zone = (this.zookeeper2.GetZone() != vehicle)? this.zookeeper2.GetZone(): zone_destination;
		Zone gorilla1Zone = (this.gorilla1.GetZone() != vehicle)? this.gorilla1.GetZone(): zone_destination;
		Zone gorilla2Zone = (this.gorilla2.GetZone() != vehicle)? this.gorilla2.GetZone(): zone_destination;
		Zone gorilla3Zone = (this.gorilla3.GetZone() != vehicle)? this.gorilla3.GetZone(): zone_destination;
		
		// Zookeepers and both bakers count as humans.
		int humansForeshore = 0;
		int humansFarshore = 0;
		
		int gorillasForeshore = 0;
		int gorillasFarshore = 0;
		
		
		int redBakerFarshore = 0;
		int redBakerForeshore = 0;
		int redDonutsFarshore = 0;
		int redDonutsForeshore = 0;
		
		int blueBakerFarshore = 0;
		int blueBakerForeshore = 0;
		int blueDonutsFarshore = 0;
		int blueDonutsForeshore = 0;
		
		if (zookeeper1Zone == foreshore){
			humansForeshore++;
		}
		else {
			humansFarshore++;
		}
		if (zookeeper2Zone == foreshore) {
			humansForeshore++;
		}
		else {
			humansFarshore++;
		}
		if (redBakerZone == foreshore){
			humansForeshore++;
			redBakerForeshore++;
		}
		else{
			humansFarshore++;
			redBakerFarshore++;
		}
			
		if (blueBakerZone == foreshore){
			humansForeshore++;
			blueBakerForeshore++;
		}
		else{
			humansFarshore++;
			blueBakerFarshore++;
		}
		
		
		if (gorilla1Zone == foreshore){
			gorillasForeshore++;
		}
		else {
			gorillasFarshore++;
		}
		if (gorilla2Zone == foreshore){
			gorillasForeshore++;
		}
		else {
			gorillasFarshore++;
		}
		if (gorilla3Zone == foreshore){
			gorillasForeshore++;
		}
		else {
			gorillasFarshore++;
		}
			
		//donut zones
		if (redDonuts1Zone == foreshore) {
			redDonutsForeshore++;
		}
		else {
			redDonutsFarshore++;
		}
		
		if (blueDonuts1Zone == foreshore) {
			blueDonutsForeshore++;
		}
		else {
			blueDonutsFarshore++;
		}
		
		
		// Example: 2 gorillas with 1 human fails, but 3 gorillas with no humans passes because
		// humansForeshore is 0.
		if (gorillasForeshore > humansForeshore && humansForeshore > 0) {//gorilla and human rule
			// The length equals the gorillas plus humans on that shore. The fills repeat the same
			// zone tests, gorillas first, then zookeepers, then bakers, so every slot is written.
			Blinkable[] sa = new Blinkable[gorillasForeshore+humansForeshore];
			int k = 0;
			
			if (gorilla1Zone == foreshore) {
				sa[k++] = this.gorilla1;
			}
			if (gorilla2Zone == foreshore) {
				sa[k++] = this.gorilla2;
			}
			if (gorilla3Zone == foreshore) {
				sa[k++] = this.gorilla3;
			}
			if (zookeeper1Zone == foreshore) {
				sa[k++] = this.zookeeper1;
			}
			if (zookeeper2Zone == foreshore) {
				sa[k++] = this.zookeeper2;
			}
			if (redBakerZone == foreshore) {
				sa[k++] = this.redBaker;
			}
			if (blueBakerZone == foreshore) {
				sa[k++] = this.blueBaker;
			}
			
			AnnounceRuleViolation(ruleGorillaVsHuman, sa);
                return false;
			
		}
		else if (gorillasFarshore > humansFarshore&& humansFarshore > 0) {
			Blinkable[] sa = new Blinkable[gorillasFarshore+humansFarshore];
			int k = 0;
			
			if (gorilla1Zone == farshore) {
				sa[k++] = this.gorilla1;
			}
			if (gorilla2Zone == farshore) {
				sa[k++] = this.gorilla2;
			}
			if (gorilla3Zone == farshore) {
				sa[k++] = this.gorilla3;
			}
			if (zookeeper1Zone == farshore) {
				sa[k++] = this.zookeeper1;
			}
			if (zookeeper2Zone == farshore) {
				sa[k++] = this.zookeeper2;
			}
			if (redBakerZone == farshore) {
				sa[k++] = this.redBaker;
			}
			if (blueBakerZone == farshore) {
				sa[k++] = this.blueBaker;
			}
			
			AnnounceRuleViolation(ruleGorillaVsHuman, sa);
                return false;
			
		}
		else if (blueBakerForeshore == 0 && redBakerForeshore > 0 && blueDonutsForeshore > 0) {// donuts and baker rules
			// Both counters are 1 when this branch runs, so the array holds exactly the baker and
			// the donut item.
			Blinkable[] sa = new Blinkable[redBakerForeshore + blueDonutsForeshore];
			int k=0;
			if (redBakerZone == foreshore) {
				sa[k++] = this.redBaker;
			}
			if (blueDonuts1Zone == foreshore) {
				sa[k++] = this.blueDonuts1;
			}
			AnnounceRuleViolation(ruleRedBakerVsOtherDonuts, sa);
                return false;
		}
		else if (blueBakerFarshore == 0 && redBakerFarshore > 0 && blueDonutsFarshore > 0 ) {
			Blinkable[] sa = new Blinkable[redBakerFarshore + blueDonutsFarshore];
			int k = 0;
			if (redBakerZone == farshore) {
				sa[k++] = this.redBaker;
			}
			if (blueDonuts1Zone == farshore) {
				sa[k++] = this.blueDonuts1;
			}
			AnnounceRuleViolation(ruleRedBakerVsOtherDonuts, sa);
                return false;
		}
		else if (redBakerForeshore == 0 && blueBakerForeshore > 0 && redDonutsForeshore > 0) {
			Blinkable[] sa = new Blinkable[blueBakerForeshore + redDonutsForeshore];
			int k=0;
			if (blueBakerZone == foreshore) {
				sa[k++] = this.blueBaker;
			}
			if (redDonuts1Zone == foreshore) {
				sa[k++] = this.redDonuts1;
			}
			AnnounceRuleViolation(ruleBlueBakerVsOtherDonuts, sa);
                return false;
		}
		else if (redBakerFarshore == 0 && blueBakerFarshore > 0 && redDonutsFarshore > 0) {
			Blinkable[] sa = new Blinkable[blueBakerFarshore + redDonutsFarshore];
			int k = 0;
			if (blueBakerZone == farshore) {
				sa[k++] = this.blueBaker;
			}
			if (redDonuts1Zone == farshore) {
				sa[k++] = this.redDonuts1;
			}
			AnnounceRuleViolation(ruleBlueBakerVsOtherDonuts, sa);
                return false;
		}
        // All six checks passed on both shores, so the move is allowed.
        return true;
    }
}

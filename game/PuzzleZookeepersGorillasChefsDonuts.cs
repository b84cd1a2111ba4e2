using System.Collections.Generic;

/// <summary>
/// Gorilla crossing: gorillas may not outnumber humans on a shore that has humans, and a baker may
/// not be alone with the other baker's donuts.
/// </summary>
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

	public PuzzleRule ruleRedBakerVsOtherDonuts;
	public PuzzleRule ruleBlueBakerVsOtherDonuts;
	public PuzzleRule ruleGorillaVsHuman;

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
        Zone rbZone = (this.redBaker.GetZone() != vehicle) ? this.redBaker.GetZone() : zone_destination;
        Zone bbZone = (this.blueBaker.GetZone() != vehicle) ? this.blueBaker.GetZone() : zone_destination;
		Zone rdZone = (this.redDonuts1.GetZone() != vehicle)? this.redDonuts1.GetZone(): zone_destination;
		Zone bdZone = (this.blueDonuts1.GetZone() != vehicle)? this.blueDonuts1.GetZone(): zone_destination;
		Zone zk1 = (this.zookeeper1.GetZone() != vehicle)? this.zookeeper1.GetZone(): zone_destination;
		Zone zk2 = (this.zookeeper2.GetZone() != vehicle)? this.zookeeper2.GetZone(): zone_destination;
		Zone g1 = (this.gorilla1.GetZone() != vehicle)? this.gorilla1.GetZone(): zone_destination;
		Zone g2 = (this.gorilla2.GetZone() != vehicle)? this.gorilla2.GetZone(): zone_destination;
		Zone g3 = (this.gorilla3.GetZone() != vehicle)? this.gorilla3.GetZone(): zone_destination;
		
		// hFs/hFa and gFs/gFa count humans and gorillas on the foreshore and farshore; zookeepers
		// and both bakers count as humans.
		int hFs = 0;
		int hFa = 0;
		
		int gFs = 0;
		int gFa = 0;
		
		
		int rdCs = 0;
		int rdCa = 0;
		int rdSCs = 0;
		int rdSCa = 0;
		
		int bdCs = 0;
		int bdCa = 0;
		int bdSCs = 0;
		int bdSCa = 0;
		
		if (zk1 == foreshore){
			hFs++;
		}
		else {
			hFa++;
		}
		if (zk2 == foreshore) {
			hFs++;
		}
		else {
			hFa++;
		}
		// Baker counters are reversed on purpose: rdCa counts the red baker on the foreshore, and
		// rdCs counts the farshore. The donut counters below follow the same pairing, so each test
		// compares like with like.
		if (rbZone == foreshore){
			hFs++;
			rdCa++;
		}
		else{
			hFa++;
			rdCs++;
		}
			
		if (bbZone == foreshore){
			hFs++;
			bdCa++;
		}
		else{
			hFa++;
			bdCs++;
		}
		
		
		if (g1 == foreshore){
			gFs++;
		}
		else {
			gFa++;
		}
		if (g2 == foreshore){
			gFs++;
		}
		else {
			gFa++;
		}
		if (g3 == foreshore){
			gFs++;
		}
		else {
			gFa++;
		}
			
		//donut zones
		if (rdZone == foreshore) {
			rdSCa++;
		}
		else {
			rdSCs++;
		}
		
		if (bdZone == foreshore) {
			bdSCa++;
		}
		else {
			bdSCs++;
		}
		
		
		// Example: 2 gorillas with 1 human fails, but 3 gorillas with no humans passes because hFs
		// is 0.
		if (gFs > hFs && hFs > 0) {//gorilla and human rule
			Blinkable[] sa = new Blinkable[gFs+hFs];
			int k = 0;
			
			if (g1 == foreshore) {
				sa[k++] = this.gorilla1;
			}
			if (g2 == foreshore) {
				sa[k++] = this.gorilla2;
			}
			if (g3 == foreshore) {
				sa[k++] = this.gorilla3;
			}
			if (zk1 == foreshore) {
				sa[k++] = this.zookeeper1;
			}
			if (zk2 == foreshore) {
				sa[k++] = this.zookeeper2;
			}
			if (rbZone == foreshore) {
				sa[k++] = this.redBaker;
			}
			if (bbZone == foreshore) {
				sa[k++] = this.blueBaker;
			}
			
			AnnounceRuleViolation(ruleGorillaVsHuman, sa);
                return false;
			
		}
		else if (gFa > hFa&& hFa > 0) {
			Blinkable[] sa = new Blinkable[gFa+hFa];
			int k = 0;
			
			if (g1 == farshore) {
				sa[k++] = this.gorilla1;
			}
			if (g2 == farshore) {
				sa[k++] = this.gorilla2;
			}
			if (g3 == farshore) {
				sa[k++] = this.gorilla3;
			}
			if (zk1 == farshore) {
				sa[k++] = this.zookeeper1;
			}
			if (zk2 == farshore) {
				sa[k++] = this.zookeeper2;
			}
			if (rbZone == farshore) {
				sa[k++] = this.redBaker;
			}
			if (bbZone == farshore) {
				sa[k++] = this.blueBaker;
			}
			
			AnnounceRuleViolation(ruleGorillaVsHuman, sa);
                return false;
			
		}
		else if (bdCa == 0 && rdCa > 0 && bdSCa > 0) {// donuts and baker rules
			Blinkable[] sa = new Blinkable[rdCa + bdSCa];
			int k=0;
			if (rbZone == foreshore) {
				sa[k++] = this.redBaker;
			}
			if (bdZone == foreshore) {
				sa[k++] = this.blueDonuts1;
			}
			AnnounceRuleViolation(ruleRedBakerVsOtherDonuts, sa);
                return false;
		}
		else if (bdCs == 0 && rdCs > 0 && bdSCs > 0 ) {
			Blinkable[] sa = new Blinkable[rdCs + bdSCs];
			int k = 0;
			if (rbZone == farshore) {
				sa[k++] = this.redBaker;
			}
			if (bdZone == farshore) {
				sa[k++] = this.blueDonuts1;
			}
			AnnounceRuleViolation(ruleRedBakerVsOtherDonuts, sa);
                return false;
		}
		else if (rdCa == 0 && bdCa > 0 && rdSCa > 0) {
			Blinkable[] sa = new Blinkable[bdCa + rdSCa];
			int k=0;
			if (bbZone == foreshore) {
				sa[k++] = this.blueBaker;
			}
			if (rdZone == foreshore) {
				sa[k++] = this.redDonuts1;
			}
			AnnounceRuleViolation(ruleBlueBakerVsOtherDonuts, sa);
                return false;
		}
		else if (rdCs == 0 && bdCs > 0 && rdSCs > 0) {
			Blinkable[] sa = new Blinkable[bdCs + rdSCs];
			int k = 0;
			if (bbZone == farshore) {
				sa[k++] = this.blueBaker;
			}
			if (rdZone == farshore) {
				sa[k++] = this.redDonuts1;
			}
			AnnounceRuleViolation(ruleBlueBakerVsOtherDonuts, sa);
                return false;
		}
        return true;
    }
}

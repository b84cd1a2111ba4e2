/*
 * Wraps the list of Entity arrays that makes up a hint.
 */
using UnityEngine;
using System.Collections.Generic;

public class HintSolution
{
	public List<Entity[]> HintSteps = new List<Entity[]>(); 

	public HintSolution (List<Entity[]> steps)
	{
		HintSteps = steps;
	}
}

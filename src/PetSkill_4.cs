/*
 * Pet 4 does nothing during a level; its skill is a coin bonus on the win screen.
 */
using UnityEngine;

public class PetSkill_4 : PetsFather {
	
	void Start () {

	}
}

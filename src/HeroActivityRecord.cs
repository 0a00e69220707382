/*
 * Tallies one hero's combat totals in a form Unity can serialize.
 */
using UnityEngine;

[System.Serializable]
public class HeroActivityRecord  {
	public int vnum;
	public float totDmg = 0f;
	float _healAmount = 0;
	public int KillCount = 0;
	public int hitCount = 0;

	public HeroActivityRecord() {

	}

	public float HitDamage {
		get {
			return totDmg;
		}
		set {
			// Each set adds to the total rather than replacing it, and counts one hit.
			totDmg += value;
			hitCount += 1;
		}
	}

	public float avgDmg {
		get {
			// With no hits, float division gives NaN or infinity.
			return  totDmg/hitCount;
		}
	}

	public float HealAmount {
		get {
			return _healAmount;
		}
		set {
			_healAmount = value;
		}
	}
}

/*
 * Persists the highest gem power reached, saving only higher values; it reads as zero before any
 * save.
 */
using UnityEngine;

public static class BestGemMade {
	public static void set (int power) {
		int bestPowerSoFar = get();
		if (power > bestPowerSoFar) {
			PersistentStorage.saveData("best_gem_made", power);
		}
	}
	
	public static int get () {
		return PersistentStorage.loadData("best_gem_made", 0);
	}
}

using UnityEngine;

/// <summary>
/// On the explosion object that Task2MoveCar shows when it hits the Player.
/// </summary>
public class ExplosionScript : MonoBehaviour {

	/// <summary>
	/// True while the explosion object is active; Task3HumanMovements then swaps in the dead body.
	/// </summary>
	public static bool ExplosionCheck;

	void OnEnable () {

		ExplosionCheck = true;
	}

	// Also called when the scene is left, so the next case starts without an explosion.
	void OnDisable () {

		ExplosionCheck = false;
	}
}

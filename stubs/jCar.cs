// Stand-in for the jCar car controller asset that RaceScript drives; the asset is not here.
using UnityEngine;

/// <summary>
/// Drives the car forward at the share `speed` (0 to 1) of a fixed top speed each physics step.
/// </summary>
public class jCar : MonoBehaviour {

	public const float TopSpeed = 10f;
	public float speed;

	void FixedUpdate()
	{
		transform.Translate(Vector3.forward*speed*TopSpeed*Time.deltaTime);
	}
}

using UnityEngine;

/// <summary>
/// Garage data of one car: whether it must be bought, its price and its index in the car list.
/// </summary>
public class CarLocked : MonoBehaviour
{
	public bool carLocked;
	public int carPrice;
	public int carIndex;
}

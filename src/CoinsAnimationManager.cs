/*
 * Relays coin-animation events (customer served, UI refresh, coins earned) straight to the
 * GameManager singleton, passing the arguments through unchanged.
 */
using UnityEngine;

public class CoinsAnimationManager : MonoBehaviour
{

	[Header ("Scripts")]
	public CoinsAnimation[] coinsAnimation;

	public void customerServedSendNextIfAvailable (int customerNumber)
	{
		GameManager.instance.customerServedSendNextIfAvailable (customerNumber);
	}

	public void updateUI ()
	{
		GameManager.instance.updateUI ();
	}

	public void addCoins (int customerReward, int tip)
	{
		GameManager.instance.addCoins (customerReward, tip);
	}
}

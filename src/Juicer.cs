/*
 * Fills a cup over GameConstants.timeOffillingDrinks seconds while movement is locked, then lets
 * it be dragged; returning the cup restarts filling when the cup is inactive.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Juicer : JuiceAndCoffee {

	[Header("Animator")]
	public Animator fruitsAnimation;

	public override void startFillingDrinks()
	{
		isMoveAble=false;
		fillingOfDrink.fillAmount=0;
        pouring.enabled = true;
		objectToDrag.SetActive (true);
		fruitsAnimation.enabled = true;
		StartCoroutine(startFilling(GameConstants.timeOffillingDrinks));
	}

	/// <summary>
	/// After a 0.5 s delay, each 0.1 s step sets the fill to 1 minus remaining time over total time
	/// and shows a random pouring sprite. For a total of 2 s, the fill rises by 0.05 per step over
	/// 20 steps.
	/// </summary>
	IEnumerator startFilling(float time)
	{
		yield return new WaitForSeconds(0.5f);
		float timeOfFilling = time;
		float ratioToDecrease = 0;
		int randomNumber = 0;
		SoundManager.instance.pouringSound(1);
		while (true) {
			ratioToDecrease=(time/timeOfFilling);
			float differenceFromOne=1-ratioToDecrease;
			fillingOfDrink.fillAmount=differenceFromOne;

            randomNumber = UnityEngine.Random.Range (0, pouringImages.Length);
			pouring.sprite=pouringImages[randomNumber];
			time-=0.1f;
			yield return new WaitForSeconds(0.1f);
			if(time<=0)
			{
				break;	
			}
		}

		name = "D";

        fruitsAnimation.enabled = false;
        isMoveAble = true;
        // The finished cup's Image stops catching raycasts before it becomes draggable.
        objectToDrag.GetComponent<Image> ().raycastTarget = false;
        pouring.enabled = false;
    }

	public override void placeItemOnOriginalPosition()
	{

		LeanTween.move (objectToDrag, basePosition.transform.position,0.3f).setOnComplete (()=>{
            objectToDrag.transform.SetParent(oldParent.transform);
            objectToDrag.transform.localScale = Vector3.one;

            // Refilling starts only when objectToDrag is inactive as the return tween ends; an
            // active cup just settles back.
            if(objectToDrag.activeSelf == false)
            {
               startFillingDrinks();
            }
		});
	}
}

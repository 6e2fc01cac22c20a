/*
 * Puts raw food on the first free stove that cooks it, and destroys the food when none is free. It
 * also starts drag tutorials on levels 1 and 2 while their saved flags are unset. Drops are
 * forwarded to GameManager.
 */
using UnityEngine;

public class StoveManager : MonoBehaviour
{
    public PattyStove[] pattyStove;
    public PastaSauceStove[] pastaSauceStove;
    public RiceSauceStove[] riceSauceStove;

    /// <summary>
    /// Checks Patty, then RiceSauce, then PastaSauce; the first match picks the stove array,
    /// scanned from index 0. Food of none of these kinds, or with no free stove, is destroyed, and
    /// a successful placement plays the tap sound.
    /// </summary>
    public void fillStoveWhichIsFree(GameObject food)
    {
        bool isStoveAssigned = false;
        if (food.GetComponent<Patty>() != null)
        {
            for (int i = 0; i < pattyStove.Length; i++)
            {
                if (pattyStove[i].isFree)
                {
                    pattyStove[i].assignFoodToStove(food);
                    isStoveAssigned = true;
                    break;
                }
            }
        }

        else if (food.GetComponent<RiceSauce>() != null)
        {
            for (int i = 0; i < riceSauceStove.Length; i++)
            {
                if (riceSauceStove[i].isFree)
                {
                    riceSauceStove[i].assignFoodToStove(food);
                    isStoveAssigned = true;
                    break;
                }
            }
        }

        else if (food.GetComponent<PastaSauce>() != null)
        {
            for (int i = 0; i < pastaSauceStove.Length; i++)
            {
                if (pastaSauceStove[i].isFree)
                {
                    pastaSauceStove[i].assignFoodToStove(food);
                    isStoveAssigned = true;
                    break;
                }
            }
        }

        if (!isStoveAssigned)
        {
            Destroy(food);
        }
        else
        {
            SoundManager.instance.itemTapSound(1f);
        }


    }

    /// <summary>
    /// Runs the level 1 or level 2 drag hint only while its key reads 0, also the value when never
    /// saved; other levels do nothing.
    /// </summary>
    public void runTutorial()
    {
        if (GameManager.instance.levelNumber == 1 && PlayerPrefs.GetInt("isBG2Level1Active", 0) == 0)
        {
            GameManager.instance.runDragTutorial(2, 5, 2, 2, 0);


        }

        else if (GameManager.instance.levelNumber == 2 && PlayerPrefs.GetInt("isBG7Level2Active", 0) == 0)
        {
            GameManager.instance.runDragTutorial(9, 8, 6, 7, 0);

        }

    }

    public void itemDroped(GameObject dropedItem)
    {
        GameManager.instance.ItemDroped(dropedItem);
    }

}

/*
 * Holds cooked and burnt flags plus raw, cooked and burnt sprites for food.
 */
using UnityEngine;
using UnityEngine.UI;

public class CookingItems : MonoBehaviour
{

    [Header("Variables")]
    public bool isCooked;
    public bool isBurnt;

    [Header("Sprites")]
    public Sprite cookedImage;
    public Sprite burntImage;
    public Sprite rawImage;
}

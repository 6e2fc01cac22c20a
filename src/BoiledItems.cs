/*
 * Base component holding the clone sprite shared by boiled food items.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


public class BoiledItems : MonoBehaviour
{
    [Header("Sprites")]
    public Sprite cloneFoodImage;
}

/*
 * PastaSauce adds nothing to CookingItems; its type alone marks the component.
 */
using UnityEngine;

public class PastaSauce : CookingItems
{
   
}

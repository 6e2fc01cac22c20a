/*
 * Pasta adds nothing to BoiledItems; PastaPlate checks for this type.
 */
using UnityEngine;

public class Pasta : BoiledItems
{
  
}

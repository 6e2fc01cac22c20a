/*
 * Bread is a BoiledItems component with empty Start and Update.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Bread : BoiledItems
{

    void Start()
    {

    }

    void Update()
    {

    }
}

using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Capcicum : VegitableForTopping
{

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}

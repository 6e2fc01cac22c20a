using UnityEngine;

/// <summary>
/// Adds nothing to VegitableForTopping. SandwichPlate recognises a tomato by this type.
/// </summary>
public class Tomato : VegitableForTopping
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

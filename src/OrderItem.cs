/*
 * Holds only a name string for an order item, hiding the inherited Object.name.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class OrderItem : MonoBehaviour{

	[Header("Variables")]
	public string name;

}

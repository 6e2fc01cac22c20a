/*
 * Keeps the served and total customer counts and writes them as "served/total" each time either
 * changes, so setting a total of 8 after 3 served shows 3/8.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows served and total customers of the level.
/// </summary>
public class CustomerUI : MonoBehaviour
{
    [Header("UI Stuff")]
    public Text customerText;

    [Header("Variables")]
    public int servedCustomers;
    public int totalCustomers;

    public void setTotalcustomers(int customers)
    {
        totalCustomers = customers;
        customerText.text = servedCustomers + "/" + totalCustomers;
    }

    public void updateCustomer()
    {
        servedCustomers++;
        customerText.text = servedCustomers + "/" + totalCustomers;
    }
}

/*
 * Shows how many customers have been served against a total, as two Text labels such as "3" and
 * "/5".
 */
using UnityEngine;
using UnityEngine.UI;

public class CustomerUI : MonoBehaviour
{
    [Header("Managers")]
    public UI uiManager;

    [Header("Variables")]
    public int totalCustomers;
    public int customerEnter;
    
    [Header("UI Stuff")]
    public Text customerEnterText;
    public Text customerTotalText;

    // Start is called before the first frame update
    void Start()
    {
        customerEnterText.text = "0";
    }

    public void setTotalcustomers(int customers) 
    {
        customerTotalText.text = "/" + customers;
    }

    public void updateCustomer() 
    {
            // Each call adds one, starting from zero, with no upper bound against the total.
            customerEnter++;
            customerEnterText.text = customerEnter.ToString();
    }
}

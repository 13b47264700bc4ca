using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Displays the served count as "n/" beside the total text.
/// </summary>
public class CustomerCount : MonoBehaviour
{
    public static CustomerCount _instance;
    public Text totalCustomer;
    public Text customerCount;

    private void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
    }

    public void assignTotalCustomer(int totalCutomerFromGameManager)
    {
        totalCustomer.text = totalCutomerFromGameManager.ToString();
    }

    public void assignCustomerCount(int customerCounter)
    {
        // The slash is appended here, so the total text carries none.
        customerCount.text = customerCounter.ToString()+"/";
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}

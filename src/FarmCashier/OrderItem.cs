using UnityEngine;

namespace FarmCashier{
/// <summary>
/// Holds only a name and a price.
/// </summary>
public class OrderItem : MonoBehaviour
{


    [Header("Other Variables")]
    public string nameOfItem;
    public int priceOfItem;


    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
}

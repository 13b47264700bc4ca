using UnityEngine;

/// <summary>
/// Face value carried by a note, card or drawer slot; matching compares these doubles exactly.
/// </summary>
public class CurrencyValue : MonoBehaviour
{
    public double currencyValue;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}

/*
 * Logs the body index passed to Customizer and changes no state.
 */
using UnityEngine;

public class CustomizerManager : MonoBehaviour
{
    public CustomizerManager()
    {
    }
    

    public void Customizer(int body)
    {
        Debug.Log(body);
    }
}

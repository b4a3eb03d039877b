/*
 * Empty component whose only method, OnSliderChange, does nothing.
 */
using UnityEngine;

public class OnClickSC : MonoBehaviour
{
    public OnClickSC()
    {
 
    }
    public void OnSliderChange()
    {

    }
}

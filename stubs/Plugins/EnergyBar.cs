// Working replacement of Energy Bar Toolkit's bar component (EnergyBar), written from its callers:
// it keeps the bar's maximum and current value.
using UnityEngine;

public class EnergyBar : MonoBehaviour
{
    public int valueCurrent = 50;
    public int valueMax = 100;

    public void SetValueCurrent(int value) { valueCurrent = value; }
    public void SetValueMax(int value) { valueMax = value; }
}

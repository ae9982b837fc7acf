/*
 * Shows a car's four stats as UI sliders, each with a text label giving its maximum. Callers pass
 * a maximum and a current value for each stat.
 */
using UnityEngine;
using UnityEngine.UI;

public class CarStatsScript : MonoBehaviour
{
    public Slider strengthMeter;
    public Slider handlingMeter;
    public Slider accelerationMeter;
    public Slider fuelTankMeter;
    public UnityEngine.UI.Text maxStrengthAmt;
    public UnityEngine.UI.Text maxHandlingAmt;
    public UnityEngine.UI.Text maxAccelerationAmt;
    public UnityEngine.UI.Text maxFuelTankAmt;

    // Use this for initialization
    void Start()
    {
        
    }

    /// <summary>
    /// The maximum is set before the value because a Slider clamps its value to its range. A value
    /// above the old maximum would otherwise be cut short.
    /// </summary>
    internal void SetStrengthMeter(float max, float value)
    {
        maxStrengthAmt.text = max.ToString();
        strengthMeter.maxValue = max;
        strengthMeter.value = value;
    }

    internal void SetHandlingMeter(float max, float value)
    {
        maxHandlingAmt.text = max.ToString();
        handlingMeter.maxValue = max;
        handlingMeter.value = value;
    }

    internal void SetAccelerationMeter(float max, float value)
    {
        maxAccelerationAmt.text = max.ToString();
        accelerationMeter.maxValue = max;
        accelerationMeter.value = value;
    }

    internal void SetFuelMeter(float max, float value)
    {
        maxFuelTankAmt.text = max.ToString();
        fuelTankMeter.maxValue = max;
        fuelTankMeter.value = value;
    }
}

/*
 * Turns the error between a setpoint and an actual value into a correction; the integral and last
 * error carry over between Update calls, so each controlled value needs its own instance.
 */
using System;

/// <summary>
/// Proportional-integral-derivative controller; the camera follows its target by its output.
/// </summary>
[Serializable]
public class PID
{
    public float pFactor, iFactor, dFactor;

    private float integral;
    private float lastError;

    public PID(float pFactor, float iFactor, float dFactor)
    {
        this.pFactor = pFactor;
        this.iFactor = iFactor;
        this.dFactor = dFactor;
    }

    public float Update(float setpoint, float actual, float timeFrame)
    {
        float present = setpoint - actual;
        integral += present * timeFrame;
        // With zero or negative frame time the derivative term drops out instead of dividing by
        // zero.
        float deriv = timeFrame > 0 ? (present - lastError) / timeFrame : 0f;
        lastError = present;
        return present * pFactor + integral * iFactor + deriv * dFactor;
    }
}

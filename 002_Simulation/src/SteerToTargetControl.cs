using UnityEngine;
using System;

// -----------------------------------------
// SIMPLE STEER TO TARGET CONTROLLER SOLUTION
//
// -----------------------------------------

public class SteerToTargetControl
{
    float m_PrevError = 0f;
    float m_ErrorP = 10f;
    float m_ErrorD= 0f;
    float m_ErrorTolerance = 0.017452406f;

    public SteerToTargetControl()
    {
        TextAsset RacingLine = Resources.Load(ObfuscatedStrings.GetString(1517151859)) as TextAsset;
        string[] seperator = { ObfuscatedStrings.GetString(1517089489), ObfuscatedStrings.GetString(1517046131), ObfuscatedStrings.GetString(1517041729) };
        string[] pSplit = { ObfuscatedStrings.GetString(1517151830) };
        string[] pSubSplit;
        string[] mLinePosition;
        mLinePosition = RacingLine.text.Split(seperator, StringSplitOptions.RemoveEmptyEntries);
        for (int ctr = 0; ctr < mLinePosition.Length; ctr++)
        {
            pSubSplit = mLinePosition[ctr].Split(pSplit, StringSplitOptions.RemoveEmptyEntries);
            if (pSubSplit[0] == ObfuscatedStrings.GetString(1517151822))
            {
                m_ErrorP = Convert.ToSingle(pSubSplit[1]);
            }
            if (pSubSplit[0] == ObfuscatedStrings.GetString(1517151815))
            {
                m_ErrorD = Convert.ToSingle(pSubSplit[1]);
            }
        }
    }
    public float ComputeSteerControl(Vector3 vehDirecton, Vector3 desiredDirection,float Time)
    {
        // ensure the desired direction is in the horizontal plane
        vehDirecton.y = 0f;
        float steer = 0f;
        float sqrDirLength = vehDirecton.sqrMagnitude;

        if (sqrDirLength > Mathf.Epsilon)
        {
            desiredDirection.y = 0f;
            desiredDirection.Normalize();
            vehDirecton = vehDirecton / Mathf.Sqrt(sqrDirLength);

            float steerSign = Vector3.Dot(Vector3.Cross(vehDirecton, desiredDirection), Vector3.up);

            if (Vector3.Dot(vehDirecton, desiredDirection) < 0f)
            {
                // if we're heading away from the desired direction, we don't want to stay straight:
                // set the steer sign to +/-1 depending on which way we want to turn
                steerSign = Mathf.Sign(steerSign);
            }
            else if (Mathf.Abs(steerSign) < m_ErrorTolerance)
            {
                // correction is too small, we don't steer
                steerSign = 0f;
            }

            // PD control problem
            float errorDifferentiall = (steerSign - m_PrevError) / Time;
            steer = -m_ErrorP * steerSign - m_ErrorD * errorDifferentiall;
            m_PrevError = steerSign;
        }

        return steer;
    }
    public float ComputeSteerControl(Vector3 Pos, Vector3 DestPos, Vector3 dir, float Time)
    {
        // ensure the desired direction is in the horizontal plane
        float steer = 0f;

        Vector3 desiredVector = Pos - DestPos;
        desiredVector.y = 0f;

        float sqrDirLength = desiredVector.sqrMagnitude;

        if (sqrDirLength > Mathf.Epsilon)
        {
            dir.y = 0f;
            dir.Normalize();
            desiredVector = desiredVector / Mathf.Sqrt(sqrDirLength);

            float steerSign = Vector3.Dot(Vector3.Cross(desiredVector, dir), Vector3.up);

            if (Vector3.Dot(desiredVector, dir) > 0f)
            {
                // if we're heading away from the desired direction, we don't want to stay straight:
                // set the steer sign to +/-1 depending on which way we want to turn
                steerSign = Mathf.Sign(steerSign);
            }
            else if (Mathf.Abs(steerSign) < m_ErrorTolerance)
            {
                // correction is too small, we don't steer
                steerSign = 0f;
            }

            // PD control problem
            float errorDifferentiall = (steerSign - m_PrevError) / Time;
            steer = -m_ErrorP * steerSign - m_ErrorD * errorDifferentiall;
            m_PrevError = steerSign;
        }

        return steer;
    }
}

using System;
using UnityEngine;

internal sealed class GraphEdge : IComparable<GraphEdge>
{
    public GraphEdge(BodyOwner first, BodyOwner second, BoundsHolder boundsHolder)
    {
        m_id = ++s_nextId;
        m_boundsHolder = boundsHolder;
        Reconnect(first, second);
    }

    public static double Min(double a, double b)
    {
        return a < b ? a : b;
    }

    public void Reconnect(BodyOwner first, BodyOwner second)
    {
        m_first = first;
        m_second = second;

        m_bounds = first.GetBounds();
        m_bounds.Encapsulate(second.GetBounds());

        Vector3 size = m_bounds.size;
        m_length = size.x * size.y * size.z;
        m_weight = 2d * (size.x * size.y + size.y * size.z + size.z * size.x);

        float perimeter = first.GetPerimeter() + second.GetPerimeter();

        if (first.CanMerge() || second.CanMerge())
            m_mass = float.MaxValue;
        else
            m_mass = ComputeMass(perimeter);
    }

    double ComputeMass(float perimeter)
    {
        Bounds bounds = m_boundsHolder.Bounds;

        float diagonalSquared = (bounds.max - bounds.min).sqrMagnitude;
        float volume = bounds.size.x * bounds.size.y * bounds.size.z;

        double perimeterRatio = volume > 0f ? (m_length - perimeter) / volume : 0d;

        if (perimeterRatio > double.Epsilon)
            perimeterRatio = Min(perimeterRatio, 1.0 / 3.0);

        double areaRatio = diagonalSquared > 0f ? Math.Sqrt(m_weight / diagonalSquared) : 0d;

        return areaRatio * 10d + perimeterRatio * 5d;
    }

    public int CompareTo(GraphEdge other)
    {
        int result = m_mass.CompareTo(other.m_mass);

        return result != 0 ? result : m_id.CompareTo(other.m_id);
    }

    public int GetId()
    {
        return m_id;
    }

    public BodyOwner GetFirst()
    {
        return m_first;
    }

    public BodyOwner GetSecond()
    {
        return m_second;
    }

    public BoundsHolder GetBoundsHolder()
    {
        return m_boundsHolder;
    }

    public Bounds GetBounds()
    {
        return m_bounds;
    }

    public double GetMass()
    {
        return m_mass;
    }

    public float GetLength()
    {
        return m_length;
    }

    public double GetWeight()
    {
        return m_weight;
    }

    static int s_nextId;

    readonly int m_id;

    BodyOwner m_first;

    BodyOwner m_second;

    BoundsHolder m_boundsHolder;

    Bounds m_bounds;

    float m_length;

    double m_weight;

    double m_mass;
}

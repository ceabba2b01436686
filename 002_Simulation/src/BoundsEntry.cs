using System.Collections.Generic;
using UnityEngine;

internal sealed class BoundsEntry : BodyOwner
{
    public BoundsEntry(ColliderInfo[] colliders)
    {
        m_faces = new List<GraphEdge>();
        m_isComplete = true;

        bool first = true;

        for (int i = 0; i < colliders.Length; i++)
        {
            ColliderInfo info = colliders[i];

            if (info.uod)
                continue;

            if (info.uof)
                m_canMerge = true;

            Vector3 size = info.uoi.size;
            m_perimeter += size.x * size.y * size.z;

            if (first)
                m_bounds = info.uoi;
            else
                m_bounds.Encapsulate(info.uoi);

            first = false;
        }
    }

    public void AddCombination(GraphEdge edge)
    {
        m_faces.Add(edge);
    }

    public Bounds GetBounds()
    {
        return m_bounds;
    }

    public List<GraphEdge> GetFaces()
    {
        return m_faces;
    }

    public double GetMass()
    {
        return 0d;
    }

    public void SetComplete(bool isComplete)
    {
        m_isComplete = isComplete;
    }

    public bool IsComplete()
    {
        return m_isComplete;
    }

    public bool IsLoop()
    {
        return false;
    }

    public bool CanMerge()
    {
        return m_canMerge;
    }

    public BodyOwner GetFirstPart()
    {
        return null;
    }

    public BodyOwner GetSecondPart()
    {
        return null;
    }

    public float GetPerimeter()
    {
        return m_perimeter;
    }

    public FaceGroup GetParentGroup()
    {
        return m_parentGroup;
    }

    public void SetParentGroup(FaceGroup parentGroup)
    {
        m_parentGroup = parentGroup;
    }

    public void Release()
    {
        m_faces = null;
    }

    Bounds m_bounds;

    List<GraphEdge> m_faces;

    bool m_isComplete;

    bool m_canMerge;

    float m_perimeter;

    FaceGroup m_parentGroup;
}

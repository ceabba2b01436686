/*
 * Merges the two BodyOwner parts joined by one GraphEdge into a single group node. The constructor
 * takes bounds, mass, length and weight from the edge, sums the parts' perimeters, and makes the
 * group the parent of both parts. It then moves every other edge of both parts onto the group and
 * drops duplicate edges. Each surviving face is reported through onFaceCollected, and only after
 * that are the parts released. A group starts complete, and IsLoop and CanMerge always return
 * false.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

sealed class FaceGroup : BodyOwner
{
    public FaceGroup(GraphEdge edge, Action<GraphEdge> onFaceCollected, Action<GraphEdge> onEdgeReassigned)
    {
        SetComplete(true);
        SetFaces(new List<GraphEdge>());
        boundsHolder = edge.GetBoundsHolder();
        m_bounds = edge.GetBounds();
        SetMass(edge.GetMass());

        BodyOwner firstPart = edge.GetFirst();
        BodyOwner secondPart = edge.GetSecond();

        SetFirstPart(firstPart);
        SetSecondPart(secondPart);
        SetPerimeter(firstPart.GetPerimeter() + secondPart.GetPerimeter());

        length = edge.GetLength();
        weight = edge.GetWeight();

        firstPart.SetParentGroup(this);
        secondPart.SetParentGroup(this);

        // Edges are transferred before the parts are released because the transfers read each
        // part's face list.
        TransferEdges(edge, onEdgeReassigned, firstPart);
        TransferEdges(edge, onEdgeReassigned, secondPart);

        RemoveDuplicateEdges();

        foreach (var face in GetFaces())
        {
            onFaceCollected(face);
        }

        firstPart.Release();
        secondPart.Release();
    }

    public Bounds GetBounds()
    {
        return m_bounds;
    }

    public List<GraphEdge> GetFaces()
    {
        return m_faces;
    }

    void SetFaces(List<GraphEdge> faces)
    {
        m_faces = faces;
    }

    public double GetMass()
    {
        return m_mass;
    }

    internal void SetMass(double mass)
    {
        m_mass = mass;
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
        return false;
    }

    public BodyOwner GetFirstPart()
    {
        return m_firstPart;
    }

    void SetFirstPart(BodyOwner part)
    {
        m_firstPart = part;
    }

    public float GetPerimeter()
    {
        return m_perimeter;
    }

    internal void SetPerimeter(float perimeter)
    {
        m_perimeter = perimeter;
    }

    public FaceGroup GetParentGroup()
    {
        return m_parentGroup;
    }

    public void SetParentGroup(FaceGroup parentGroup)
    {
        m_parentGroup = parentGroup;
    }

    public BodyOwner GetSecondPart()
    {
        return m_secondPart;
    }

    void SetSecondPart(BodyOwner part)
    {
        m_secondPart = part;
    }

    /// <summary>
    /// Releasing drops the face list, so GetFaces returns null afterwards.
    /// </summary>
    public void Release()
    {
        SetFaces(null);
    }

    void RemoveDuplicateEdges()
    {
        // Faces with different ids but the same two endpoints, in either order, are duplicates;
        // the earlier one is kept.
        for (int i = 0; i < GetFaces().Count; i++)
        {
            GraphEdge face = GetFaces()[i];

            for (int j = i + 1; j < GetFaces().Count; j++)
            {
                GraphEdge other = GetFaces()[j];

                if (face.GetId() != other.GetId())
                {
                    if (other.GetFirst() == face.GetFirst() && other.GetSecond() == face.GetSecond() ||
                        other.GetFirst() == face.GetSecond() && other.GetSecond() == face.GetFirst())
                    {
                        // Swap-removal moves the last face into slot j, and j-- makes the loop
                        // check that moved face next.
                        GetFaces().RemoveAtUnordered(j--);

                        // The duplicate is also removed from its second endpoint's face list, and
                        // an exception is thrown if it is not found there.
                        if (!other.GetSecond().GetFaces().Remove(other))
                            throw new Exception(ObfuscatedStrings.GetString(1517134406));
                    }
                }
            }
        }
    }

    void TransferEdges(GraphEdge mergedEdge, Action<GraphEdge> onEdgeReassigned, BodyOwner part)
    {
        List<GraphEdge> partFaces = part.GetFaces();

        for (int i = 0; i < partFaces.Count; i++)
        {
            GraphEdge face = partFaces[i];

            // The merged edge itself is left behind, since both of its ends are now inside this
            // group.
            if (face != mergedEdge)
            {
                // The callback runs before Reconnect, so it still sees the edge attached to the
                // old part.
                onEdgeReassigned(face);

                // The endpoint that was this part is replaced by the group, and the other endpoint
                // is kept.
                if (face.GetFirst() == part)
                    face.Reconnect(this, face.GetSecond());
                else
                    face.Reconnect(this, face.GetFirst());

                GetFaces().Add(face);
            }
        }
    }

    Bounds m_bounds;

    internal float length;

    internal double weight;

    internal BoundsHolder boundsHolder;

    internal int Index;

    List<GraphEdge> m_faces;

    double m_mass;

    bool m_isComplete;

    BodyOwner m_firstPart;

    float m_perimeter;

    FaceGroup m_parentGroup;

    BodyOwner m_secondPart;
}

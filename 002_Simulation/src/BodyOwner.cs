using System.Collections.Generic;
using UnityEngine;

interface BodyOwner
{
    Bounds GetBounds();

    List<GraphEdge> GetFaces();

    double GetMass();

    void SetComplete(bool isComplete);

    bool IsComplete();

    bool IsLoop();

    bool CanMerge();

    BodyOwner GetFirstPart();

    BodyOwner GetSecondPart();

    float GetPerimeter();

    FaceGroup GetParentGroup();

    void SetParentGroup(FaceGroup parentGroup);

    void Release();
}

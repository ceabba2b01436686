using Svelto.ECS.Legacy;
using UnityEngine;

internal interface ModelView
{
    bool teleportActivated { get; set; }
    Vector3 destination { get; set; }
    float distance { get; set; }
    float teleportTimer { get; set; }
    Dispatcher<ModelView, int> teleportStarted { get; }
    Dispatcher<ModelView, int> teleportEnded { get; }
}

using UnityEngine;

internal sealed class RobotShopCommunityItemView : MonoBehaviour
{
}

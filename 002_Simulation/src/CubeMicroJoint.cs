/*
 * Connects this block's hinge to the nearest rigidbody at or above its parent and records the
 * closest CubeInstance from itself upward. The connected body is taken before the block is
 * reparented under the object that ObjectUtilities.FindParentRigidbodyObject returns.
 */
using UnityEngine;

internal sealed class CubeMicroJoint : MonoBehaviour
{
	private CubeInstance _mainCube;
	private HingeJoint _hingeJoint;
	
	private void Start()
	{   
		Rigidbody connectedRb = GetConnectedRB (this.transform.parent);
        _hingeJoint = GetComponent<HingeJoint>();

		FindMainCube();
		_hingeJoint.connectedBody = connectedRb;

        GameObject cubeObj = ObjectUtilities.FindParentRigidbodyObject(transform.parent);
        if (cubeObj != null)
        {
            transform.parent = cubeObj.transform;
        }
    }

    Rigidbody GetConnectedRB(Transform t)
    {
        while (t != null)
        {
            if (t.GetComponent<Rigidbody>() != null)
            {
                return t.GetComponent<Rigidbody>();
            }
            t = t.parent;
        }
        return null;
    }

    void FindMainCube()
    {
        for (Transform t = transform; t != null && _mainCube == null; t = t.parent)
        {
            _mainCube = t.GetComponent<CubeInstance>();
        }
    }
}

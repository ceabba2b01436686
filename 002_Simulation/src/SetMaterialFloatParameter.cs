/*
 * Every frame, writes value into the named float property of the material, if a material is set
 * and has that property.
 */
using UnityEngine;

class SetMaterialFloatParameter : MonoBehaviour
{
    public Material material;
    public string parameter;
    public float value;

    void Update ()
    {
        if (material != null && material.HasProperty(parameter))
        {
            material.SetFloat (parameter, value);
        }
    }
}

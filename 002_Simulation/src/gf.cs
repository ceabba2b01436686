using UnityEngine;

internal interface gf
{
    GameObject __n094b9b1a56a1447f1e5703db();

    string __n11fa7d98509a3c647575a198();
}

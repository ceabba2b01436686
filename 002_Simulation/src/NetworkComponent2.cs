/*
 * Returns two GameObjects through separate first and second getters.
 */
using UnityEngine;

interface NetworkComponent2
{
    GameObject GetFirstObject();
    GameObject GetSecondObject();
}

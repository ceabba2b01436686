/*
 * Supplies three separate arrays of name strings through distinct getters.
 */
using UnityEngine;

interface SoundEventSet
{
    string[] GetNamesA();
    string[] GetNamesB();
    string[] GetNamesC();
}

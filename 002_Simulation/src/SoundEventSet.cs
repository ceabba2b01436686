/*
 * Supplies three separate arrays of name strings through distinct getters.
 */
using UnityEngine;

interface SoundEventSet
{
    string[] GetNamesA();
    string[] GetNamesB();
    string[] GetNamesC();

    string[] __n769f13913560ed42c2887f86() { return GetNamesA(); }
    string[] __n0e66e1e257ccbffde6b297fc() { return GetNamesB(); }
    string[] __ncb79b5554a57dc0b752b9572() { return GetNamesC(); }
}

/*
 * A slot count and its maximum, a settable ready flag, and a Byte3 color.
 */
using UnityEngine;

interface IDataSource
{
    int GetSlotCount();
    int GetMaxSlots();
    bool IsReady();
    void SetReady(bool p0);
    Byte3 GetColor();
}

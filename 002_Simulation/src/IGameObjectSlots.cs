/*
 * Holds nine numbered GameObject slots as separate getter and setter pairs rather than an index,
 * so callers pick a slot by method name and implementers must keep nine independent references.
 */
using Svelto.ES.Legacy;
using UnityEngine;

internal interface IGameObjectSlots
{
    GameObject GetSlotOne();

    void SetSlotOne(GameObject slot);

    GameObject GetSlotTwo();

    void SetSlotTwo(GameObject slot);

    GameObject GetSlotThree();

    void SetSlotThree(GameObject slot);

    GameObject GetSlotFour();

    void SetSlotFour(GameObject slot);

    GameObject GetSlotFive();

    void SetSlotFive(GameObject slot);

    GameObject GetSlotSix();

    void SetSlotSix(GameObject slot);

    GameObject GetSlotSeven();

    void SetSlotSeven(GameObject slot);

    GameObject GetSlotEight();

    void SetSlotEight(GameObject slot);

    GameObject GetSlotNine();

    void SetSlotNine(GameObject slot);
}

/*
 * Specializes the Svelto Observable base for ItemCategory values and adds no members of its own.
 */
using Svelto.Observer;

sealed class ItemCategoryObservable : Observable<ItemCategory>
{
}

/*
 * On every local world switch, adds a task to the switch's task list; in full edition mode, that
 * task logs each used item category through Telemetry. It subscribes after injection and
 * unsubscribes when the framework is destroyed.
 */
using Svelto.Context;
using Svelto.DataStructures;
using Svelto.IoC;
using System.Collections;

internal sealed class WorldSwitchCategoryLogger:IWaitForFrameworkDestruction, IInjectionListener
{
    void IInjectionListener.OnDependenciesInjected()
    {
        Scheduler.OnLocalWorldSwitch += DisplayProtoniumCore;
    }

    void IWaitForFrameworkDestruction.OnFrameworkDestroyed()
    {
        Scheduler.OnLocalWorldSwitch -= DisplayProtoniumCore;
    }

    [Inject]
    internal WorldSwitchService Scheduler { private get; set; }
    [Inject] 
    internal WeaponOrderTracker CategoryStore { private get; set; }
    
    void DisplayProtoniumCore(WorldSwitchMode mode)
    {
        // The mode argument is not used; every switch adds a new task.
        Scheduler.GetWorldSwitchTasks().Add(ShowForSecondsAndHideProtoniumCoreHud());
    }

    /// <summary>
    /// The whole body runs on the first MoveNext, and yield break then ends the task in that same
    /// step.
    /// </summary>
    IEnumerator ShowForSecondsAndHideProtoniumCoreHud()
    {
        if(PlatformInfo.IsFullEditionMode())
        {
            FasterList<ItemCategory> coreItems = CategoryStore.GetUsedCategories();

            for(int index = 0; index < coreItems.Count; index++)
            {
                var category = coreItems[index];
                // Logs one telemetry string per category, in the order GetUsedCategories returns
                // them.
                Telemetry.LogStringOne(category.ToString());
            }
        }
        yield break;
    }
}

// Stand-in for BehaviorDesigner's Action.
namespace BehaviorDesigner.Runtime.Tasks
{
    public abstract class Action : Task
    {
    }
}

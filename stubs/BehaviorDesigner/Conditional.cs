// Stand-in for BehaviorDesigner's Conditional.
namespace BehaviorDesigner.Runtime.Tasks
{
    public abstract class Conditional : Task
    {
    }
}

// Stand-in for Rewired's InputAction.
namespace Rewired
{
    public class InputAction
    {
        public InputAction(int id, string name, string descriptiveName, InputActionType type, int categoryId, bool userAssignable)
        {
            this.id = id;
            this.name = name;
            this.descriptiveName = descriptiveName;
            this.type = type;
            this.categoryId = categoryId;
            this.userAssignable = userAssignable;
        }

        public int id { get; private set; }

        public string name { get; private set; }

        public string descriptiveName { get; private set; }

        public InputActionType type { get; private set; }

        public int categoryId { get; private set; }

        public bool userAssignable { get; private set; }
    }
}

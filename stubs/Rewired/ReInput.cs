// Stand-in for Rewired's ReInput.
using System.Collections.Generic;

namespace Rewired
{
    public static class ReInput
    {
        public sealed class PlayerHelper
        {
            private readonly List<Player> _players = new List<Player>();

            public int playerCount
            {
                get { return _players.Count; }
            }

            public IList<Player> AllPlayers
            {
                get { return _players.AsReadOnly(); }
            }

            public Player AddPlayer(string name)
            {
                Controller mouse = new Controller(0, "Mouse", ControllerType.Mouse, "Mouse");
                mouse.AddElement("Mouse Horizontal", ControllerElementType.Axis);
                mouse.AddElement("Mouse Vertical", ControllerElementType.Axis);
                mouse.AddElement("Mouse Wheel", ControllerElementType.Axis);
                mouse.AddElement("Left Mouse Button", ControllerElementType.Button);
                mouse.AddElement("Right Mouse Button", ControllerElementType.Button);
                mouse.AddElement("Mouse Button 3", ControllerElementType.Button);
                mouse.AddElement("Mouse Button 4", ControllerElementType.Button);
                mouse.AddElement("Mouse Button 5", ControllerElementType.Button);
                Controller keyboard = new Controller(0, "Keyboard", ControllerType.Keyboard, "Keyboard");
                Player player = new Player(_players.Count, name, mouse, keyboard);
                _players.Add(player);
                return player;
            }

            public Player GetPlayer(int playerId)
            {
                if (_players.Count == 0)
                {
                    AddPlayer("Player0");
                }
                return playerId >= 0 && playerId < _players.Count ? _players[playerId] : null;
            }

            public Player GetPlayer(string name)
            {
                return _players.Find(player => player.name == name);
            }

            internal void ResetInputState()
            {
                _players.ForEach(player => player.ResetInputState());
            }
        }

        public sealed class ConflictCheckingHelper
        {
            public bool DoesElementAssignmentConflict(ElementAssignmentConflictCheck conflictCheck, bool skipDisabledMaps, bool includeSameAction)
            {
                return FindConflicts(conflictCheck, skipDisabledMaps, includeSameAction).Count > 0;
            }

            public bool RemoveElementAssignmentConflicts(ElementAssignmentConflictCheck conflictCheck, bool skipDisabledMaps, bool includeSameAction)
            {
                List<ActionElementMap> conflicts = FindConflicts(conflictCheck, skipDisabledMaps, includeSameAction);
                foreach (ActionElementMap conflict in conflicts)
                {
                    conflict.controllerMap.DeleteElementMap(conflict.id);
                }
                return conflicts.Count > 0;
            }

            private static List<ActionElementMap> FindConflicts(ElementAssignmentConflictCheck conflictCheck, bool skipDisabledMaps, bool includeSameAction)
            {
                List<ActionElementMap> conflicts = new List<ActionElementMap>();
                Player player = players.GetPlayer(conflictCheck.playerId);
                if (player == null)
                {
                    return conflicts;
                }
                foreach (ControllerMap map in player.controllers.maps.AllMaps)
                {
                    if (map.controllerType != conflictCheck.controllerType || map.controllerId != conflictCheck.controllerId)
                    {
                        continue;
                    }
                    if (skipDisabledMaps && !map.enabled)
                    {
                        continue;
                    }
                    foreach (ActionElementMap elementMap in map.AllMaps)
                    {
                        if (!includeSameAction && elementMap.actionId == conflictCheck.actionId)
                        {
                            continue;
                        }
                        bool sameElementMap = map.id == conflictCheck.controllerMapId && elementMap.id == conflictCheck.elementMapId;
                        if (!sameElementMap && elementMap.UsesSameElement(conflictCheck))
                        {
                            conflicts.Add(elementMap);
                        }
                    }
                }
                return conflicts;
            }
        }

        public sealed class ControllerHelper
        {
            private readonly ConflictCheckingHelper _conflictChecking = new ConflictCheckingHelper();

            public ConflictCheckingHelper conflictChecking
            {
                get { return _conflictChecking; }
            }
        }

        public sealed class MappingHelper
        {
            private readonly List<InputMapCategory> _categories = new List<InputMapCategory>();
            private readonly Dictionary<ControllerType, List<InputLayout>> _layouts = new Dictionary<ControllerType, List<InputLayout>>();
            private readonly List<InputAction> _actions = new List<InputAction>();

            public IList<InputMapCategory> MapCategories
            {
                get { return _categories.AsReadOnly(); }
            }

            public IList<InputAction> Actions
            {
                get { return _actions.AsReadOnly(); }
            }

            public IList<InputLayout> MapLayouts(ControllerType controllerType)
            {
                List<InputLayout> layouts;
                return _layouts.TryGetValue(controllerType, out layouts) ? layouts.AsReadOnly() : new List<InputLayout>().AsReadOnly();
            }

            public InputMapCategory GetMapCategory(string name)
            {
                return _categories.Find(category => category.name == name);
            }

            public InputAction GetAction(int actionId)
            {
                return _actions.Find(action => action.id == actionId);
            }

            public void AddMapCategory(InputMapCategory category)
            {
                _categories.Add(category);
            }

            public void AddLayout(ControllerType controllerType, InputLayout layout)
            {
                List<InputLayout> layouts;
                if (!_layouts.TryGetValue(controllerType, out layouts))
                {
                    layouts = new List<InputLayout>();
                    _layouts[controllerType] = layouts;
                }
                layouts.Add(layout);
            }

            public void AddAction(InputAction action)
            {
                _actions.Add(action);
            }
        }

        private static readonly PlayerHelper s_players = new PlayerHelper();
        private static readonly ControllerHelper s_controllers = new ControllerHelper();
        private static readonly MappingHelper s_mapping = new MappingHelper();

        public static PlayerHelper players
        {
            get { return s_players; }
        }

        public static ControllerHelper controllers
        {
            get { return s_controllers; }
        }

        public static MappingHelper mapping
        {
            get { return s_mapping; }
        }
    }
}

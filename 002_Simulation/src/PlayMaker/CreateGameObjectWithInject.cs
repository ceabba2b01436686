/*
 * Spawns a named prefab from a state machine by packaging its name, an output variable and a spawn
 * pose into a parameter object and passing it to the command setup. The node reads the spawn
 * point's position and rotation at entry, the command fetches whatever it needs by type through
 * GetInputParameters, and the node finishes when the command calls back.
 */
using System;
using UnityEngine;
using HutongGames.PlayMaker;
using TooltipAttribute = HutongGames.PlayMaker.TooltipAttribute;

namespace PlayMaker
{
    [ActionCategory(ActionCategory.Common)]
    [Tooltip("create a gameobject FSM from within a FSM and also handle injection correctly.")]
    public class CreateGameObjectWithInjectCommandParameters : CommandParametersBase
    {
        // node properties
        FsmString gameObjectNameProperty;
        FsmGameObject outputGameObjectProperty;
        /// <summary>
        /// Position and rotation are value types, so they hold the spawn point's pose as it was
        /// when the node began, not any later movement.
        /// </summary>
        Vector3 spawnPos;
        Quaternion spawnRot;

        public CreateGameObjectWithInjectCommandParameters(FsmString inGameObjectName, FsmGameObject inOutputGameObject, Vector3 spawnPosition, Quaternion spawnRotation)
        {
            gameObjectNameProperty = inGameObjectName;
            outputGameObjectProperty = inOutputGameObject;
            spawnPos = spawnPosition;
            spawnRot = spawnRotation;
        }

        #region CommandParametersBase implementation

        /// <summary>
        /// Picks the field by the requested type: string gives the name's current value, while
        /// FsmString and FsmGameObject give the variables themselves so the command can write the
        /// output; any other type throws.
        /// </summary>
        public T GetInputParameters<T>()
        {
            // in this custom node, only return the fields necessary
            if (typeof(T) == typeof(string))
            {
                return (T)(object)gameObjectNameProperty.Value;
            }
            if (typeof(T) == typeof(Vector3))
            {
                return (T)(object)spawnPos;
            }
            if (typeof(T) == typeof(Quaternion))
            {
                return (T)(object)spawnRot;
            }
            if (typeof(T) == typeof(FsmGameObject))
            {
                return (T)(object)outputGameObjectProperty;
            }
            if(typeof(T) == typeof(FsmString))
            {
                return (T)(object)gameObjectNameProperty;
            }
            throw new Exception(ObfuscatedStrings.GetString(1517052640));
        }

        #endregion CommandParametersBase implementation

    }

    public class CreateGameObjectWithInject : PlayMakerCustomNodeBase
    {
        [UIHint(UIHint.FsmString)]
        [Tooltip("prefab name of game object to create")]
        public FsmString gameObjectName;
        [UIHint(UIHint.Variable)]
        [Tooltip("The newly constructed game object (output)")]
        public FsmGameObject outputGameObject;
        [UIHint(UIHint.Variable)]
        [Tooltip("Copy spawn information from this game object")]
        public FsmGameObject spawnPoint;

        #region PlayMaker overrides

        public override void OnBegin()
        {
            //create new parameter object
            CreateGameObjectWithInjectCommandParameters parameters = new CreateGameObjectWithInjectCommandParameters(gameObjectName, outputGameObject, spawnPoint.Value.transform.position, spawnPoint.Value.transform.rotation);

            GetCommandsSetup().Dispatch(OnSpawned, parameters);

            Utility.Console.Log(ObfuscatedStrings.GetString(1517052672) + outputGameObject.Value.ToString());
        }

        #endregion PlayMaker overrides

        #region Event Handling

        public void OnSpawned()
        {
            this.Finish();
        }

        #endregion Event Handling
    }
}

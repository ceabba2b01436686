/*
 * Broadcasts game objects and ghost cubes to registered listeners. Both delegates start as empty
 * lambdas, so notifying with no listeners does nothing rather than failing on null, and removing
 * every listener still leaves the empty lambda. Adding and removing lock on the instance, and
 * notifications invoke the delegate current at call time. NotifyGameObject passes ownerObject as
 * the second argument.
 */
using System;
using System.Runtime.CompilerServices;
using Mothership;
using UnityEngine;

    sealed class GhostCubeProvider
    {
        public GhostCubeProvider()
        {
            _onGameObject = (gameObject, owner) => { };
            _onGhostCube = ghostCube => { };
        }

        /// <summary>
        /// Delegate combination creates a new delegate, and the lock keeps concurrent adds and
        /// removes from overwriting each other.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void AddGameObjectListener(Action<GameObject, GameObject> listener)
        {
            _onGameObject += listener;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void RemoveGameObjectListener(Action<GameObject, GameObject> listener)
        {
            _onGameObject -= listener;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void AddGhostCubeListener(Action<GhostCube> listener)
        {
            _onGhostCube += listener;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void RemoveGhostCubeListener(Action<GhostCube> listener)
        {
            _onGhostCube -= listener;
        }

        public void NotifyGameObject(GameObject gameObject)
        {
            _onGameObject(gameObject, ownerObject);
        }

        public void NotifyGhostCube(GhostCube ghostCube)
        {
            _onGhostCube(ghostCube);
        }

        /// <summary>
        /// Read on every NotifyGameObject call, so listeners receive whatever owner is set at that
        /// moment.
        /// </summary>
        public GameObject ownerObject;

        Action<GameObject, GameObject> _onGameObject;
        Action<GhostCube> _onGhostCube;
    }

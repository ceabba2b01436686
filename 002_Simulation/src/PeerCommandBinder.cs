/*
 * Links peers by command type. The constructor reads the owner's CanListen attributes into a map
 * from notification type to the command the owner returns for that type, and reads its CanDispatch
 * attributes into a list of types the owner may send. SubscribeDispatchedCommands registers, in
 * this binder's dispatcher, the other peer's command for each type this owner can dispatch. The
 * owner's notify event then reaches that dispatcher through OnNotification.
 * UnsubscribeDispatchedCommands undoes the registration by walking the same type list.
 */
using System;
using System.Collections.Generic;
using Svelto.Command;
using Svelto.PeersLinker;

sealed class PeerCommandBinder
{
      #region Life Cycle

      internal PeerCommandBinder(IPeer owner)
      {
            _dispatcher = new CommandDispatcher();

            _behaviours = new Dictionary<Type, ICommand>();
            _canDispatchCmds = new List<Type>();

            _ownerName = owner.ToString();
         
            // Only owners that are IPeerDispatcher raise notifications. A listener-only owner
            // still fills _behaviours, so other binders can look up its commands.
            var peerDispatcher = owner as IPeerDispatcher;
            if (peerDispatcher != null)
                peerDispatcher.notify += OnNotification;
            
            DecodeListeningNotifications(owner);
      }
      #endregion

      #region Semi Public Functions
      /// <summary>
      /// Binds each type this owner can dispatch to the command the given peer registered for it.
      /// If the peer has no command for a type, an exception is thrown, and types bound earlier in
      /// the loop stay bound.
      /// </summary>
      internal void SubscribeDispatchedCommands(PeerCommandBinder peer)
      {
            for (int i = _canDispatchCmds.Count - 1; i >= 0; --i)
            {
                  Type type = _canDispatchCmds[i];
                 
                  ICommand behaviour;

                  if (peer.GetBehaviour(type, out behaviour))
                        _dispatcher.Add(type, behaviour);
                  else
                        throw new Exception(ObfuscatedStrings.GetString(1517153295) + peer._ownerName + ObfuscatedStrings.GetString(1517154297) + type.ToString());
            }
      }

      /// <summary>
      /// Walks the same list as subscribing and throws in the same case, leaving any types removed
      /// before the throw removed.
      /// </summary>
      internal void UnsubscribeDispatchedCommands(PeerCommandBinder peer)
      {
            for (int i = _canDispatchCmds.Count - 1; i >= 0; --i)
            {
                  Type type = _canDispatchCmds[i];
                  
                  ICommand behaviour;

                  if (peer.GetBehaviour(type, out behaviour))
                        _dispatcher.Remove(type, behaviour);
                  else
                        throw new Exception(ObfuscatedStrings.GetString(1517153295) + peer._ownerName + ObfuscatedStrings.GetString(1517154297) + type.ToString());
            }
      }

      #endregion

      #region Private Functions

      void DecodeListeningNotifications(IPeer owner)
      {
            bool found = false;
            // Attributes are read with inherit set to true, so attributes on base classes count. A
            // listener must declare at least one CanListen attribute and a dispatcher at least one
            // CanDispatch attribute, or construction throws.
            var objs = Attribute.GetCustomAttributes(owner.GetType(), true);
            if (owner is IPeerListener)
            {
                  for (int i = objs.Length - 1; i >= 0; --i)
                  {
                        Attribute objAttribute = objs[i];
                        if (objAttribute is CanListenAttribute)
                        {
                              Type type = (objAttribute as CanListenAttribute).notificationType;
                              // Dictionary.Add throws if two CanListen attributes name the same
                              // notification type.
                              _behaviours.Add(type, (owner as IPeerListener).CommandExecutedOnNotification(type));
                              found = true;
                        }
                  }

                  if (!found)
                        throw new Exception(ObfuscatedStrings.GetString(1517154274) + owner.ToString() + ObfuscatedStrings.GetString(1517154258));
            }

            found = false;
            if (owner is IPeerDispatcher)
            {
                  for (int i = objs.Length - 1; i >= 0; --i)
                  {
                        Attribute objAttribute = objs[i];
                        if (objAttribute is CanDispatchAttribute)
                        {
                              _canDispatchCmds.Add((objAttribute as CanDispatchAttribute).notificationType);
                              found = true;
                        }
                  }

                  if (!found)
                        throw new Exception(ObfuscatedStrings.GetString(1517154205) + owner.ToString() + ObfuscatedStrings.GetString(1517154258));
            }
      }

      bool GetBehaviour (Type type, out ICommand behaviour)
      {
            return _behaviours.TryGetValue(type, out behaviour);
      }

      /// <summary>
      /// The key may be a Type or an instance, and for an instance its runtime type is used, so
      /// typeof(X) and new X() both dispatch under X. A null key throws NullReferenceException on
      /// GetType.
      /// </summary>
      void OnNotification(object type, object[] values)
      {
            Type key;

            if (type is Type) 
                  key = type as Type;
            else
                  key = type.GetType();

            _dispatcher.Dispatch(key, values);
      }
      #endregion

      readonly CommandDispatcher _dispatcher;
      readonly Dictionary<Type, ICommand> _behaviours;
      readonly List<Type> _canDispatchCmds;

      readonly string _ownerName;
}

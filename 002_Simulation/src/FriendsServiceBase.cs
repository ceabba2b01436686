/*
 * Handles chat commands to block a user, unblock one and list blocked users, backed by a locally
 * held set of blocked names. After injection it registers those three commands and requests the
 * initial set. A block attempt validates the name, then fetches the friend list. Accepted friends
 * go to the abstract OnFriendConfirmed; all other names trigger a status request. A successful
 * response from either request replaces the set wholesale. OnFrameworkDestroyed unregisters the
 * commands.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Svelto.Context;
using Svelto.IoC;
using Svelto.ServiceLayer;

internal abstract class FriendsServiceBase : IWaitForFrameworkDestruction, IInjectionListener
    {
        protected FriendsServiceBase()
        {
        }

		[Inject]
		internal Svelto.ServiceLayer.IServiceRequestFactory RequestFactory { get; private set; }

		[Inject]
		internal ChatCommandHandler Chat { get; private set; }

		[Inject]
		internal ServiceDispatcher Dispatcher { get; private set; }

		[Inject]
		internal SocialChatBase Notifier { get; private set; }

		[Inject]
		internal ServiceContainer RequestCreator { private get; set; }

		[Inject]
		internal CommandBuilder Dialogs { private get; set; }

		/// <summary>
		/// Each successful server response replaces this set instead of merging into it, so the
		/// comparer after replacement is whichever one the incoming set carries.
		/// </summary>
		private HashSet<string> _blockedUsersList = new HashSet<string>(StringComparer.CurrentCultureIgnoreCase);

		/// <summary>
		/// Called when the block candidate is an accepted friend. No status request is sent in that
		/// case, so the subclass decides what happens.
		/// </summary>
		protected abstract void OnFriendConfirmed(string userName);

        /// <summary>
        /// Hook up all service command Actions
        /// </summary>
        void IInjectionListener.OnDependenciesInjected()
        {
			Chat.Register(ObfuscatedStrings.GetString(1517085580), ChatCommandHandler.ChatCommand.CommandPriority.Normal, StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517085568)), TryEnqueueAddBlockCommand, 0, int.MaxValue);
			Chat.Register(ObfuscatedStrings.GetString(1517085547), ChatCommandHandler.ChatCommand.CommandPriority.Normal, StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517085529)), TryEnqueueRemoveBlockCommand, 0, int.MaxValue);
			Chat.Register(ObfuscatedStrings.GetString(1517085502), ChatCommandHandler.ChatCommand.CommandPriority.Normal, StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517085487)), PrintBlockedUsersCommand, 0, int.MaxValue);

			((IServiceRequestFactory)Dispatcher).Create<FriendNamesRequest>().SetAnswer(new ServiceAnswer<HashSet<string>>((blocked) => { _blockedUsersList = blocked; }, OnError)).Execute();
        }

        /// <summary>
        /// Unsubscribe all service command Actions added in OnDependenciesInjected.
        /// </summary>
		public void OnFrameworkDestroyed()
        {
			// These must be the same names used at registration, or the handlers remain
			// registered.
			Chat.Unregister(ObfuscatedStrings.GetString(1517085580));
			Chat.Unregister(ObfuscatedStrings.GetString(1517085547));
			Chat.Unregister(ObfuscatedStrings.GetString(1517085502));
        }

		/// <summary>
		/// Returns whether username is in the blocked set, using that set's comparer.
		/// </summary>
		public bool IsFriend(string username)
		{
			return _blockedUsersList.Contains(username);
		}

		/// <summary>
		/// On any successful lookup, sends a status request for userName with isAdding true; the
		/// returned friend list itself is not examined.
		/// </summary>
		protected void SendFriendRequest(string userName)
        {
            IServiceRequest req = ((IServiceRequestFactory)RequestCreator).Create<FriendLookupRequest, string>(userName)
                .SetAnswer(new ServiceAnswer<IList<Friend>>((friends) => { NotifyFriendStatus(userName, true); }, OnFriendLookupError));
            req.Execute();
        }

        /// <summary>
        /// Stops at the first entry whose name matches ignoring case, and only that entry's status
        /// counts. For example, [pilot1: Pending, PILOT1: Accepted] checked against "Pilot1"
        /// returns false. An empty list returns false.
        /// </summary>
        protected static bool IsAcceptedFriend(IList<Friend> list, string userName)
        {
            bool result = false;
            for (int i = 0; i < list.Count; i++)
            {
                Friend friend = list[i];
				if (friend.Name.Equals(userName, StringComparison.OrdinalIgnoreCase))
                {
                    result = friend.InviteStatus == FriendInviteStatus.Accepted;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// isAdding only chooses which localized status message is shown on success; the request
        /// sent is identical either way.
        /// </summary>
        protected void NotifyFriendStatus(string userName, bool isAdding)
        {
            ((IServiceRequestFactory)Dispatcher).Create<FriendStatusRequest, string>(userName)
                .SetAnswer(new ServiceAnswer<FriendListResponse>((result) => { OnBlockListChanged(result, isAdding); }, OnRequestError)).Execute();
        }

        /// <summary>
        /// Shows the error to the user and also logs the title and body joined by "-".
        /// </summary>
        private void OnError(Svelto.ServiceLayer.ServiceBehaviour beh)
        {
            ErrorReporter.ShowError(beh.errorTitle, beh.errorBody, null, null);
			Utility.Console.LogError(beh.errorTitle + "-" + beh.errorBody, true);
        }

        /// <summary>
        /// Takes the first space-separated word as the target name; for example, "pilot7 spamming"
        /// targets "pilot7". A leading space makes that word empty, and it is passed on as it is.
        /// Null or empty input returns false.
        /// </summary>
        private bool TryEnqueueAddBlockCommand(string command)
        {
            if (string.IsNullOrEmpty(command)) return false;

            string[] candidates = command.Split(' ');
            string candidateName = candidates[0];

            // Blocking yourself is refused with a chat message. Both names are lowercased with the
            // current culture before comparing.
            if (candidateName.ToLower() == Authentication.User.Instance().Username.ToLower())
            {
                Chat.SendMessage(ObfuscatedStrings.GetString(1517085455));
                return true;
            }

            // This check uses only the local set; no request is made when the name is already in
            // it.
            if (_blockedUsersList.Contains(candidateName))
            {
                Chat.SendMessage(ObfuscatedStrings.GetString(1517085423));
                return true;
            }
            else
            {
				((IServiceRequestFactory)RequestCreator).Create<FriendListRequest2>().SetAnswer(new ServiceAnswer<FriendListHolder>((list) =>
                {
                    OnGetFriendsCompleted(list.Friends, candidateName);
                }, OnRequestError)).Execute();
            }

            // Returns true as soon as the request is queued; the outcome is reported later through
            // the callbacks.
            return true;
        }

        /// <summary>
        /// Names that are not accepted friends, including pending invites and names absent from the
        /// list, go through the status request with isAdding false.
        /// </summary>
        private void OnGetFriendsCompleted(IList<Friend> list, string candidateName)
        {
            if (IsAcceptedFriend(list, candidateName))
            {
                OnFriendConfirmed(candidateName);
            }
            else
            {
                NotifyFriendStatus(candidateName, false);
            }
        }

        private void OnFriendLookupError(Svelto.ServiceLayer.ServiceBehaviour behaviour)
        {
            // Attaches an empty alternative action and a localized label before handing the error
            // to ErrorReporter2.
            behaviour.SetAlternativeBehaviour(() => { }, StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517074627)));
            ErrorReporter2.ShowError(behaviour);
        }

        private void OnBlockListChanged(FriendListResponse blocking, bool isAdded)
        {
            // On failure the current set is kept, and the server's message is posted to chat.
            if (blocking.succeeded)
            {
                _blockedUsersList = blocking.blockedUsers;

                Notifier.ShowStatus(StringTableBase<StringTable>.Instance.GetString(isAdded ? ObfuscatedStrings.GetString(1517085376) : ObfuscatedStrings.GetString(1517085344)));
            }
            else
            {
				Chat.SendMessage(blocking.message);
            }
        }

        private void OnRequestError(Svelto.ServiceLayer.ServiceBehaviour request)
        {
            // Error code 5 produces the status line "User already blocked" instead of an error
            // dialog.
            if (request.errorCode == 5)
            {
                Notifier.ShowStatus("User already blocked");
            }
            else
            {
                ErrorReporter2.ShowError(request);
            }
        }

        /// <summary>
        /// A name not in the local set gets an "already unblocked" chat reply without contacting
        /// the server. Request errors go straight to ErrorReporter2.ShowError, so code 5 gets no
        /// special handling on this path.
        /// </summary>
        private bool TryEnqueueRemoveBlockCommand(string command)
        {
            if (string.IsNullOrEmpty(command)) return false;

            string[] candidates = command.Split(' ');
            string candidateName = candidates[0];

            if (!_blockedUsersList.Contains(candidateName))
            {
				Chat.SendMessage("already unblocked");
            }
            else
            {
                ((IServiceRequestFactory)Dispatcher).Create<FriendRemoveRequest, string>(candidateName).SetAnswer(new ServiceAnswer<FriendListResponse>((blocking) =>
                {
                    if (blocking.succeeded)
                    {
                        _blockedUsersList = blocking.blockedUsers;

                        Notifier.ShowStatus(StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517085257)));
                    }
                    else
                    {
                        Chat.SendMessage(blocking.message);
                    }
                }, ErrorReporter2.ShowError)).Execute();
            }

            return true;
        }

        /// <summary>
        /// Joins all blocked names after a localized heading, separated by ", "; for example, {a,
        /// b} gives "&lt;heading&gt; a, b". The order follows HashSet enumeration. An empty set
        /// shows a separate localized message. Always returns true.
        /// </summary>
        private bool PrintBlockedUsersCommand(string command)
        {
            if (_blockedUsersList.Count > 0)
            {
                StringBuilder builder = new StringBuilder();
				builder.Append(StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517085232)));
				builder.Append(' ');
				var enumerator = _blockedUsersList.GetEnumerator();
                using (enumerator)
                {
                    bool first = true;
                    while (enumerator.MoveNext())
                    {
                        if (!first)
                        {
                            builder.Append(", ");
                        }
                        else
                        {
                            first = false;
                        }
                        builder.Append(enumerator.Current);
                    }
                }
				Notifier.ShowStatus(builder.ToString());
            }
            else
            {
				Notifier.ShowStatus(StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517085211)));
            }
            return true;
        }
    }

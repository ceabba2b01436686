using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Svelto.Ticker
{
	public class TickBehaviour : MonoBehaviour
	{
		public void Add(ITickable tickable)
		{
			if (_ticked.Contains(tickable) == false)
				_ticked.Add(tickable);
		}

		public void Remove(ITickable tickable)
		{
			_ticked.Remove(tickable);
		}

		public void AddPhysic(IPhysicallyTickable tickable)
		{
			if (_physicallyTicked.Contains(tickable) == false)
				_physicallyTicked.Add(tickable);
		}

		public void RemovePhysic(IPhysicallyTickable tickable)
		{
			_physicallyTicked.Remove(tickable);
		}

		public void AddLate(ILateTickable tickable)
		{
			if (_lateTicked.Contains(tickable) == false)
				_lateTicked.Add(tickable);
		}

		public void RemoveLate(ILateTickable tickable)
		{
			_lateTicked.Remove(tickable);
		}

		public void AddEndOfFrame(IEndOfFrameTickable tickable)
		{
			if (_endOfFrameTicked.Contains(tickable) == false)
				_endOfFrameTicked.Add(tickable);
		}

		public void RemoveEndOfFrame(IEndOfFrameTickable tickable)
		{
			_endOfFrameTicked.Remove(tickable);
		}

		public void AddIntervaled(IIntervaledTickable tickable)
		{
			if (_intervaledTicked.ContainsKey(tickable) == false)
			{
				IEnumerator routine = IntervaledTick(tickable);
				_intervaledTicked.Add(tickable, routine);
				StartCoroutine(routine);
			}
		}

		public void RemoveIntervaled(IIntervaledTickable tickable)
		{
			IEnumerator routine;
			if (_intervaledTicked.TryGetValue(tickable, out routine))
			{
				StopCoroutine(routine);
				_intervaledTicked.Remove(tickable);
			}
		}

		void Start()
		{
			StartCoroutine(EndOfFrameLoop());
		}

		void Update()
		{
			float deltaTime = Time.deltaTime;
			ITickable[] tickables = _ticked.ToArray();
			for (int i = 0; i < tickables.Length; i++)
			{
				try
				{
					tickables[i].Tick(deltaTime);
				}
				catch (Exception e)
				{
					Debug.LogException(e);
				}
			}
		}

		void LateUpdate()
		{
			float deltaTime = Time.deltaTime;
			ILateTickable[] tickables = _lateTicked.ToArray();
			for (int i = 0; i < tickables.Length; i++)
			{
				try
				{
					tickables[i].LateTick(deltaTime);
				}
				catch (Exception e)
				{
					Debug.LogException(e);
				}
			}
		}

		void FixedUpdate()
		{
			float deltaTime = Time.fixedDeltaTime;
			IPhysicallyTickable[] tickables = _physicallyTicked.ToArray();
			for (int i = 0; i < tickables.Length; i++)
			{
				try
				{
					tickables[i].PhysicsTick(deltaTime);
				}
				catch (Exception e)
				{
					Debug.LogException(e);
				}
			}
		}

		IEnumerator EndOfFrameLoop()
		{
			WaitForEndOfFrame waitForEndOfFrame = new WaitForEndOfFrame();
			while (true)
			{
				yield return waitForEndOfFrame;

				float deltaTime = Time.deltaTime;
				IEndOfFrameTickable[] tickables = _endOfFrameTicked.ToArray();
				for (int i = 0; i < tickables.Length; i++)
				{
					try
					{
						tickables[i].EndOfFrameTick(deltaTime);
					}
					catch (Exception e)
					{
						Debug.LogException(e);
					}
				}
			}
		}

		IEnumerator IntervaledTick(IIntervaledTickable tickable)
		{
			while (true)
			{
				yield return new WaitForSeconds(tickable.interval);

				try
				{
					tickable.IntervaledTick();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
				}
			}
		}

		readonly List<ITickable> _ticked = new List<ITickable>();
		readonly List<ILateTickable> _lateTicked = new List<ILateTickable>();
		readonly List<IPhysicallyTickable> _physicallyTicked = new List<IPhysicallyTickable>();
		readonly List<IEndOfFrameTickable> _endOfFrameTicked = new List<IEndOfFrameTickable>();
		readonly Dictionary<IIntervaledTickable, IEnumerator> _intervaledTicked = new Dictionary<IIntervaledTickable, IEnumerator>();
	}
}

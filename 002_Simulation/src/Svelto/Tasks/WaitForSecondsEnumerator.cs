using System.Collections;
using UnityEngine;

namespace Svelto.Tasks
{
	public class WaitForSecondsEnumerator : IEnumerator
	{
		public WaitForSecondsEnumerator(float seconds)
		{
			_seconds = seconds;
		}

		public object Current
		{
			get { return null; }
		}

		public bool MoveNext()
		{
			if (_started == false)
			{
				_started = true;
				_start = Time.time;
			}

			if (Time.time - _start < _seconds)
				return true;

			_started = false;
			return false;
		}

		public void Reset()
		{
			_started = false;
		}

		readonly float _seconds;
		float _start;
		bool _started;
	}
}

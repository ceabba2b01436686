using System.Collections;
using UnityEngine;

namespace Svelto.Tasks
{
	public class WWWEnumerator : IEnumerator
	{
		public WWWEnumerator(WWW www, float timeOut)
		{
			_www = www;
			_timeOut = timeOut;
		}

		public WWW Current
		{
			get { return _www; }
		}

		object IEnumerator.Current
		{
			get { return null; }
		}

		public bool MoveNext()
		{
			if (_www.isDone)
				return false;

			if (_timeOut > 0f)
			{
				if (_started == false)
				{
					_started = true;
					_start = Time.realtimeSinceStartup;
				}
				else if (Time.realtimeSinceStartup - _start >= _timeOut)
					return false;
			}

			return true;
		}

		public void Reset()
		{
			_started = false;
		}

		readonly WWW _www;
		readonly float _timeOut;
		float _start;
		bool _started;
	}
}

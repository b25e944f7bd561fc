// Stand-in for Unity's UnityEvent and UnityAction.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	[Serializable]
	public class UnityEvent
	{
		List<UnityAction> calls = new List<UnityAction>();
		public void AddListener(UnityAction call) => calls.Add(call);
		public void RemoveAllListeners() => calls.Clear();

		public void Invoke()
		{
			foreach (var call in calls.ToArray())
			{
				try { call(); }
				catch (Exception e) { Console.WriteLine(e); }
			}
		}
	}
}

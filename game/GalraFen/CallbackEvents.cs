/*
 * Buffers actions from any thread under a lock and runs them in arrival order whenever
 * TryInvokeEvents is called.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using UnityEngine;


namespace GalraFen
{
	public class CallbackEvents
	{
		private const bool LOGS_ARE_ENABLED = false;
		
		private object thisLock = new object();
		
		private Queue<Action> eventsQueue = new Queue<Action>();

		public void AddEvent(Action evt)
		{
			lock (thisLock)
			{
				Log($"AddEvent - BEFORE - queue: {eventsQueue.Count}");

				// Null actions are silently dropped.
				if (evt != null) 
				{
					eventsQueue.Enqueue(evt);
				} 
				
				Log($"AddEvent - AFTER - queue: {eventsQueue.Count}");
			}
		}

		public void TryInvokeEvents()
		{
			lock (thisLock)
			{
				// The lock stays held while callbacks run, so AddEvent on other threads waits, and
				// actions a callback enqueues on this thread run in the same pass.
				while (eventsQueue.Count > 0)
				{
					Log($"TryInvokeEvents - BEFORE - queue: {eventsQueue.Count}");

					eventsQueue.Dequeue().Invoke();

					Log($"TryInvokeEvents - AFTER - queue: {eventsQueue.Count}");
				}
			}
		}

	#region Log

		[Conditional("UNITY_EDITOR")]
		[Conditional("MC_DEBUG")]
		private static void Log(string logStr)
		{
			
		}

	#endregion
	}
}

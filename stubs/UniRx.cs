// Stand-in for the UniRx plug-in: Observable.Timer handed on to System.Reactive, timed on the
// engine's loop as UniRx times it on the main thread.
using System;

namespace UniRx
{
	public static class Observable
	{
		public static IObservable<long> Timer(TimeSpan dueTime) =>
			System.Reactive.Linq.Observable.Timer(dueTime, UnityEngine.Engine.Scheduler);
	}
}

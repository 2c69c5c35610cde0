/*
 * A size-capped first-in, first-out queue wrapping Queue<T>. Enqueue adds the item and then drops
 * the oldest items until Count is at most Limit.
 */
using System;
using System.Collections.Generic;

namespace RAPlugin {
	internal class ConcurrentQueue<T> {
		
		private Queue<T> queue;
		
		public ConcurrentQueue() {
			queue = new Queue<T>();
		}
		
		
		/// <summary>
		/// Defaults to 0, in which case each Enqueue drops the new item straight away.
		/// </summary>
		public int Limit { get; set; }
		
		public int Count {
			get {
				return queue.Count;
			}
		}
		
		/// <summary>
		/// Peek and Dequeue throw InvalidOperationException on an empty queue, as Queue&lt;T&gt;
		/// does.
		/// </summary>
		public T Peek() {
			return queue.Peek();
		}
		
		public void Enqueue(T obj) {
			queue.Enqueue(obj);
			// With Limit 3 holding a, b, c, enqueuing d removes a and leaves b, c, d.
			while (queue.Count > Limit)
				queue.Dequeue();
		}
		
		public T Dequeue() {
			return queue.Dequeue();
		}
		
		public void Clear() {
			queue.Clear();
		}
		
		public T[] CopyToArray() {
			if (queue.Count == 0)
				return new T[0];
			var arr = new T[queue.Count];
			queue.CopyTo(arr, 0);
			return arr;
		}
		
		public static ConcurrentQueue<T> InitFromArray(IEnumerable<T> initValues) {
			var recorder = new ConcurrentQueue<T>();
			if (initValues == null)
				return recorder;
			// The limit grows with the items, so the queue keeps every one of them.
			foreach (var val in initValues) {
				recorder.Limit++;
				recorder.Enqueue(val);
			}
			return recorder;
		}
		
	}
}

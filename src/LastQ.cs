/*
 * A queue that remembers its latest enqueued item; Last updates only when Enqueue is called
 * through a LastQ-typed reference.
 */
using System.Collections.Generic;

public class LastQ<T> : Queue<T>
{
	public T Last { get; private set; }
	
	public new void Enqueue (T item)
	{
		Last = item;
		base.Enqueue(item);
	}
}

// Stand-in for BepInEx's ThreadingHelper: calls handed to SynchronizingObject wait in a queue until the host's main
// loop runs Update(), as the engine's frame does in the game.
using System;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Threading.Tasks;

namespace BepInEx;

public sealed class ThreadingHelper : ISynchronizeInvoke
{
	private readonly ConcurrentQueue<(Delegate method, object[] args)> m_queue = new();

	public static ThreadingHelper Instance { get; } = new();

	public static ISynchronizeInvoke SynchronizingObject => Instance;

	public bool InvokeRequired => true;

	public IAsyncResult BeginInvoke(Delegate method, object[] args)
	{
		m_queue.Enqueue((method, args));
		return Task.CompletedTask;
	}

	public object EndInvoke(IAsyncResult result) => null;

	public object Invoke(Delegate method, object[] args) => method.DynamicInvoke(args);

	public void Update()
	{
		while (m_queue.TryDequeue(out (Delegate method, object[] args) call))
		{
			call.method.DynamicInvoke(call.args);
		}
	}
}

using System;
using System.Linq;
using GameHost;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;
namespace GameTests
{
	[Collection("engine")]
	public class ZzProbe : IDisposable
	{
		readonly HostRun run = new HostRun();
		readonly ITestOutputHelper output;
		public ZzProbe(ITestOutputHelper o) { output = o; }
		public void Dispose() { run.Dispose(); }
		[Fact]
		public void Probe()
		{
			run.Start("30");
			run.Do("wait 8");
			GameObject block = Engine.ActiveObjects().First(g => g.name == "DragBlock");
			output.WriteLine("multi " + Input.multiTouchEnabled + " m2t " + (block.GetComponent<MouseToTouch>() != null));
			Vector3 start = block.transform.position;
			Engine.Pointer(start, true);
			Engine.Frame();
			output.WriteLine("locked " + GameState.Instance.touchLocked + " down " + Input.GetMouseButton(0) + " pos " + Input.mousePosition);
			Engine.Frame();
			output.WriteLine("locked " + GameState.Instance.touchLocked);
			Assert.True(false);
		}
	}
}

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
			run.Start("37");
			GameObject b = Engine.ActiveObjects().First(g => g.name == "Bunny");
			GameObject p = Engine.ActiveObjects().First(g => g.name == "MovingPlatform");
			Engine.Run(1.1f); Engine.Axis("Horizontal", 1); for (int i = 0; i < 25; i++) { if (i == 5) { Engine.VirtualButton("Jump"); } Engine.Run(0.1f); output.WriteLine(b.transform.position + " v " + b.GetComponent<Rigidbody2D>().velocity + " p " + p.transform.position + " speed " + b.GetComponent<PlatformerBunnyMovement>().movingSpeed + " g " + b.GetComponent<BunnyControlScript>().m_Grounded); }
			foreach (string l in Engine.Log.Where(l => l.StartsWith("EXC") || l.StartsWith("ERR")).Take(5)) output.WriteLine(l);
			Assert.True(false);
		}
	}
}

using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class Scratch : TestBase {
	readonly ITestOutputHelper o;
	public Scratch(ITestOutputHelper o) { this.o = o; }
	void r(string l) { o.WriteLine("> " + l); o.WriteLine(commands.Run(l)); }
	[Fact]
	public void explore() {
		start(false);
		foreach (string l in new[] { "wait 1", "untouch entrance", "tap", "show", "tap", "touch platform", "tap", "touch platform", "tap", "touch platform", "touch pickup-1", "touch pickup-2", "touch pickup-3", "wait 1", "show", "touch exit", "wait 1", "show", "wait 3", "show", "click OverlayScore.closeButton", "wait 2", "show", "prefs" }) r(l);
	}
}

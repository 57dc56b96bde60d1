using Xunit;
namespace nHancer.Tests { public class SmokeTests { [Fact] public void T() { Assert.Equal(System.Type.GetType("Mono.Runtime") != null, true); } } }
